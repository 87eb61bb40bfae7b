using UnityEngine;
using eeGames.Widget;
using System.Collections.Generic;

public class CarStationOpenDoor : MonoBehaviour
{

    public UITween openanim;
    public float closetime;
    public bool isOpen;
    public LayerMask triggerLayer= -1;
    public List<GameObject> enterobj = new List<GameObject>();
    GameObject CurrentOBJ;
    // Use this for initialization
    void Start()
    {

    }
    private void OnTriggerEnter(Collider coll)
    {
        // Opens for a collider on any layer in the mask.
        if ((triggerLayer.value & (1 << coll.gameObject.layer)) != 0)
        {
            // Opens once only; nothing shown here resets isOpen, so later entries do not replay
            // the animation.
            if (!isOpen)
            {
                isOpen = true;
                openanim.Show();
                CurrentOBJ = coll.gameObject;
                // Entered objects are recorded without duplicates.
                if (!enterobj.Contains(coll.gameObject))
                    enterobj.Add(CurrentOBJ);
            }


        }
    }
    public void CloseDoor() {
    }
    // Update is called once per frame
    void Update()
    {

    }
}

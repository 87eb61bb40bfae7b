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
        // Requires the mask to equal exactly this collider's single layer; a mask with several
        // layers never matches.
        if (triggerLayer.value == LayerMask.GetMask(LayerMask.LayerToName(coll.gameObject.layer)))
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

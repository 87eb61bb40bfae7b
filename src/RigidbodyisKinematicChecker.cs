/*
 * Watches a rigidbody's isKinematic flag every frame; when it changes to false, it switches the
 * listed wheel colliders off and turns them back on after freshInterval seconds. Reset fills both
 * references from this object and its children.
 */
using DG.Tweening;
using UnityEngine;

public class RigidbodyisKinematicChecker : MonoBehaviour {
    public Rigidbody targetRigidbody;

    public WheelCollider[] wheels;

    /// <summary>
    /// Last seen state; it starts false, so a body that is already kinematic counts as a change on
    /// the first frame, but only a switch to false refreshes the wheels.
    /// </summary>
    public bool preIskinematicState;

    public float freshInterval = 1f;
    public void Reset () {
        targetRigidbody = this.gameObject.GetComponent<Rigidbody>();
        wheels = targetRigidbody.gameObject.GetComponentsInChildren<WheelCollider>();
    }
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(targetRigidbody!=null)
        {
            if(preIskinematicState!=targetRigidbody.isKinematic)
            {
                preIskinematicState = targetRigidbody.isKinematic;
                if (targetRigidbody.isKinematic==false)
                {
                    FreshWheelCollider();
                }
                
            }
        }
    }

    [ContextMenu("FreshWheelCollider")]
    public void FreshWheelCollider()
    {
        FreshWheelEnable(false);
        // The false argument makes the delay follow Time.timeScale, so while the game is paused
        // the wheels stay off until it resumes.
        DG.Tweening.DOVirtual.DelayedCall(freshInterval, () =>
        {
            FreshWheelEnable(true);
        }, false);
    }

    public void FreshWheelEnable(bool flag)
    {
        for(int i=0;i<wheels.Length;i++)
        {
            if(wheels[i]!=null)
            {
                wheels[i].enabled =(flag);
            }
        }
    }
}

/*
 * Each LateUpdate, places a ground-level arrow at target and turns it toward missionTarget on the
 * yaw axis only. It hides the arrow by zero scale when the flat distance is outside distanceRange
 * or show is false. It then tilts the arrow with angleOffset, worked out from the angle between
 * target's heading and the arrow. In level mode missionTarget is taken from TrashcanCreator's
 * current node; otherwise it must be set by other code. angleOffset is applied before it is
 * recomputed, so the tilt lags one frame behind.
 */
using UnityEngine;

/// <summary>
/// 目标指向代码
/// </summary>
public class MissionArrow : MonoBehaviour {

    public Transform target;
    public GameObject missionTarget;
    public GameObject arrow;
    public Vector3 angleOffset;

    private bool isInLevelMode = false;

    public float value1 = 15;
    public float value2 = 20;

    private Vector3 point;
    private Vector3 point2;

    public bool show = true;
    public Vector2 distanceRange = new Vector2(10,1000);

    private TrashcanCreator mission;


    // Use this for initialization
    void Start()
    {
        // The mode is read once, so a change of mode after Start is not picked up.
        isInLevelMode = ModeInfo.GetSington().IsInLevelMode;
    }


    // Update is called once per frame
    void LateUpdate()
    {
        if (isInLevelMode)
        {
            if (!mission)
            {
                // The search is retried every frame until a TrashcanCreator exists.
                mission = FindObjectOfType<TrashcanCreator>();
            }

            // With no current node the method returns early, and the arrow keeps its last pose and
            // visibility.
            if (mission && mission.nowMissionNode == null)
            {
                return;
            }

            missionTarget = mission ? mission.nowMissionNode.gameObject : null;

            if (!target || !mission)
            {
                Debug.Log("notargetorlevelsingle");
                arrow.SetActive(false);

                return;
            }

            arrow.SetActive(true);
        }
        else
        {

            if(missionTarget == null)
            {
                arrow.SetActive(false);
                return;
            }

            arrow.SetActive(true);
        }


        this.transform.position = target.position;
        this.transform.LookAt(missionTarget.transform.position);
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
        // Uses the tilt computed on the previous frame.
        this.transform.Rotate(angleOffset);


        point = missionTarget.transform.position;
        // Height is flattened so the range check uses horizontal distance only.
        point.y = this.transform.position.y;
      
        // With the default range 10 to 1000, a target 5 units away hides the arrow and one 50
        // units away shows it.
        if (Vector3.Distance(point, this.transform.position)< distanceRange.x ||Vector3.Distance(point, this.transform.position)> distanceRange.y)
        {
            this.transform.localScale = Vector3.zero;
        }
        else
        {
            this.transform.localScale = Vector3.one;
        }
        // Hiding by scale keeps the arrow object active while it is hidden.
        if(show == false)
        {
            this.transform.localScale = Vector3.zero;
        }

        // Both directions are flattened so the angle measures heading difference only.
        point = target.forward;
        point.y = 0;
        point = point.normalized;
        point2 = this.transform.forward;
        point2.y = 0;
        point2 = point2.normalized;

        // Angle between the vehicle's heading and the arrow, shifted so 90° maps to 0; e.g. 30°
        // gives -60, so angleRatio is 0.667.
        float angle = Vector3.Angle(point, point2) - 90;


        float angleRatio = Mathf.Abs(angle) / 90;

        // With defaults, angleRatio 0.667 gives x tilt 10 and z tilt 6.67; tilt moves from z to x as
        // the arrow points ahead or behind.
        angleOffset.x = angleRatio * value1;
        angleOffset.z = (1 - angleRatio) * value2;

    }
}

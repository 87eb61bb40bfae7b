/*
 * A joint item that scales its itemRoot so its length spans to a target transform. The current
 * value is the distance to the target divided by unitLength. SetCurrentValue writes the resulting
 * actionCurrentValue into localScale and refreshes connected items. CaculateUnitLength calibrates
 * unitLength from the present scale and distance.
 */
using UnityEngine;

public class ScaleLocalItem : JointItems.JointItem
{

    public Transform targetConnect;
    public Vector3 targetPointLocalPosition;

    public float unitLength = 1;
    public override void Reset()
    {
        base.Reset();
        AutoFindTarget();
    }

    [ContextMenu("AutoFindTarget")]
    void AutoFindTarget()
    {
        // Searches children first, then siblings, for an object named after this one plus
        // "Target".
        this.targetConnect = transform.FindChild(gameObject.name + "Target");
        if (this.targetConnect == null && transform.parent != null)
        {
            this.targetConnect = transform.parent.FindChild(gameObject.name + "Target");
        }
    }

    //用于初始制动结束的状态
    [ContextMenu("FreshItem")]
    public override void FreshItem()
    {
        // A zero value means a zero scale, and InverseTransformPoint on a zero-scaled root is
        // degenerate. The scale is therefore set to unit before measuring.
        if (GetCurrentValue() == 0)
        {
            SetCurrentValue(1);
        }
        float distance = GetDistance();
        // For example, a distance of 3 with unitLength 1.5 sets the value to 2.
        SetCurrentValue(distance / unitLength);
    }

    private float GetDistance()
    {
        // The target is measured in itemRoot's local space and normalized by the base helper
        // before its length is taken.
        targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
        LocalScalePositionToNormalScale(ref targetPointLocalPosition);
        return targetPointLocalPosition.magnitude;
    }

    public override void Init()
    {
        // Seeds actionCurrentValue from the live scale before the base initialization.
        this.actionCurrentValue = itemRoot.localScale;
        base.Init();
    }


    public override void SetCurrentValue(float value)
    {
        base.SetCurrentValue(value);
        itemRoot.localScale = actionCurrentValue;
        FreshConnectedItem();
    }

    [ContextMenu("CaculateUnitLength")]
    public void CaculateUnitLength()
    {
        this.actionCurrentValue = itemRoot.localScale;
        // Skips a zero value to avoid dividing by zero. For example, a distance of 4 at value 2
        // gives unitLength 2.
        if (Mathf.Abs(GetCurrentValue()) >float.Epsilon)
        {
            unitLength = GetDistance() / GetCurrentValue();
        }
    }




}

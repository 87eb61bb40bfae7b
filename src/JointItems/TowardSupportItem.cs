/*
 * A joint item that orients itself against a paired target transform. Reset finds the target as a
 * sibling named after this object, with "Root" replaced by "Target". FreshItem applies the chosen
 * rotation option before the base refresh.
 */
namespace JointItems
{
    using UnityEngine;
    using System;
    public class TowardSupportItem : JointItem
    {
        public Transform targetConnect;
        public Vector3 rotationAdjustValue;
        public ConnectItemRotaitonOption targetRotaitonOption;
        public override void Reset()
        {
            if (transform.parent != null)
            {
                // For example, "ArmRoot" looks up a sibling named "ArmTarget". Without a parent,
                // targetConnect keeps its previous value.
                this.targetConnect = transform.parent.Find(name.Replace("Root", "Target"));
            }
            base.Reset();
        }

        //初始化各个关节的状态
        [ContextMenu("FreshItem")]
        public override void FreshItem()
        {
            TowardLookAtForward();
            base.FreshItem();
        }

        [ContextMenu("TowardLookAtForward")]
        public void TowardLookAtForward()
        {
            if (targetRotaitonOption == ConnectItemRotaitonOption.SameRotation)
            {
                transform.rotation = targetConnect.rotation;
            }

            if (targetRotaitonOption == ConnectItemRotaitonOption.InverseRotation)
            {
                // The inverse option turns the target itself, not this item, 180° about its local
                // up. Each FreshItem call therefore flips it again.
                targetConnect.Rotate(Vector3.up * 180, Space.Self); 
            }

        }



    }
}

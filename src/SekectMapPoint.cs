/*
 * Map list entry for one garbage can. Clicking it makes the UI manager follow that can and passes
 * this entry to ToggAllItem. ToggleSelected shows or hides the entry's selection frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SekectMapPoint : MonoBehaviour {

    public Transform garbageCanTransform;


    public Image selected;
   
    public Image showImg;
    /// <summary>
    /// 跟随任务
    /// </summary>
    public void GarbageCanButtonClicked()
    {
        CarParkGameRule.single.uiManager.ChangeFollow(garbageCanTransform.gameObject);
        CarParkGameRule.single.uiManager.ToggAllItem(this);
    }

    /// <summary>
    /// 设置选中框是否显示
    /// </summary>
    /// <param name="flag">true：显示</param>
    public void ToggleSelected(bool flag)
    {
        // Toggles the frame's GameObject, not just the Image component.
        selected.gameObject.SetActive(flag);
    }
}

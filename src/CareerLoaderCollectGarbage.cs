/*
 * Plays the loader's garbage pickup scene: it switches to the pickup camera, shows the skip button
 * in place of the normal UI and gives PlayLoaderAnimation a callback that undoes this when the
 * animation ends.
 */
using UnityEngine;
using DG.Tweening;

public class CareerLoaderCollectGarbage : MonoBehaviour
{
    public string getGarbageCamera = "LoaderGetGarbage";
    public ParkArea parkArea;
    public GameObject endPosition1;

    public void AutoPlayCollectAnimation()
    {
        CarParkGameRule.single.ChangeToOtherViewCamera(getGarbageCamera);
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true, 0f);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        CarParkGameRule.single.garbageAnimationControl.PlayLoaderAnimation(delegate
        {
            CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
            CarParkGameRule.single.userCar.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            CarParkGameRule.single.ChangeToCurrentControlCamera();
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false, 0f);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            CarParkGameRule.single.garbageAnimationControl.topCollider.SetActive(true);

        });
    }

}

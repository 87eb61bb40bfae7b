/*
 * Sets up the scene to match the player's progression level and plays the cutscenes that move it
 * from one level to the next. RecovryScene sets the final state for any level in one step and is
 * called after each scene load. UpgradeAnimation picks a per-level cutscene; each one swaps the
 * main camera for a camera from cameraList, changes the scene in timed steps with DOTween delayed
 * calls, and then brings back the main camera and the regular UI. The lists cameraList,
 * durationList, endTimeList and changeEase are read by the level number minus one.
 */
using UnityEngine;
using DG.Tweening;
using FluffyUnderware.Curvy;

public class EnviormentControl : MonoBehaviour {
  /// <summary>
  /// Objects hidden or shown once a level is reached; the show and hide lists for a level are
  /// toggled as a pair, in opposite directions.
  /// </summary>
  public  System.Collections.Generic.List<GameObject> hideINLevel3;
    public System.Collections.Generic.List<GameObject> showInLevel3;
    public System.Collections.Generic.List<GameObject> hideInLevel4;
    public System.Collections.Generic.List<GameObject> showInLevel4;
    public System.Collections.Generic.List<GameObject> hideInLevel5;
    public System.Collections.Generic.List<GameObject> showInLevel5;
    public GameObject mainCamera;
    /// <summary>
    /// Uses the assigned mainCamera if set, and otherwise takes Camera.main once and caches it in
    /// the field.
    /// </summary>
    public GameObject MainCameraRe
    {
        get {
            if (this.mainCamera == null) {
                mainCamera = Camera.main.gameObject;
            }
            return mainCamera; }
    }
    public System.Collections.Generic.List<GameObject> cameraList;
    /// <summary>
    /// Only index 0 is read, as the end point of the level 1 camera move.
    /// </summary>
    public System.Collections.Generic.List<Transform> targetTransform;
    public System.Collections.Generic.List<float> durationList;
    public System.Collections.Generic.List<float> endTimeList;
    public System.Collections.Generic.List<Ease> changeEase;
    public Material rendingNewSkyBox;
    /// <summary>
    /// Paired with npcCar: index 0 is the start for cars 0 and 1, and index 1 for cars 2 and 3.
    /// </summary>
    public System.Collections.Generic.List<CurvySplineSegment> npcStartpoint;
    public System.Collections.Generic.List<NpcIntial> npcCar;

    public GameObject fillAnimationCamera;
    public LandFillManage landFillmanageANimation;
    public float buildingAnimationTime = 2f;
    public float watchTime = 1f;
    public GameObject npcTriggerRoot;
    /// <summary>
    /// Free mode rebuilds the scene from the level saved under "NoeLevel", which is 0 when nothing
    /// has been saved; level mode always shows the fully upgraded scene, level 5.
    /// </summary>
    public void OnLevelWasLoaded(int level) {
        if (ModeInfo.GetSington().IsInFreeMode) {
            RecovryScene(PlayerPrefs.GetInt("NoeLevel", 0));
        } else if (ModeInfo.GetSington().IsInLevelMode) {
            RecovryScene(5);
        }
    }
   

    private void Update() {
        
    }
    /// <summary>
    /// Each threshold is cumulative, so every level at or below nowLevel is applied and every
    /// higher one is undone. For nowLevel 3: new skybox and no fog, NPC triggers on, level 3
    /// objects swapped in, and the level 4 and 5 lists set back. For 0, fog is turned on but the
    /// skybox is left unchanged.
    /// </summary>
    public void RecovryScene(int nowLevel) {
        if (nowLevel >= 1) {
            RenderSettings.skybox = this.rendingNewSkyBox;
            RenderSettings.fog = false;
        }
        else {
            RenderSettings.fog = true;
        }
        if (nowLevel >= 2) {
            this.npcTriggerRoot.SetActive(true);
        }
        else {
            this.npcTriggerRoot.SetActive(false);
        }
        if (nowLevel >= 3) {
            for (int i = 0; i < this.hideINLevel3.Count; i++) {
                this.hideINLevel3[i].SetActive(false);
            }
            for (int i = 0; i < this.showInLevel3.Count; i++) {
                this.showInLevel3[i].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < this.hideINLevel3.Count; i++) {
                this.hideINLevel3[i].SetActive(true);
            }
            for (int i = 0; i < this.showInLevel3.Count; i++) {
                this.showInLevel3[i].SetActive(false);
            }
        }
        if (nowLevel >= 4) {
            for (int i = 0; i < this.hideInLevel4.Count; i++) {
                this.hideInLevel4[i].SetActive(false);
            }
            for (int i = 0; i < this.showInLevel4.Count; i++) {
                this.showInLevel4[i].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < this.hideInLevel4.Count; i++) {
                this.hideInLevel4[i].SetActive(true);
            }
            for (int i = 0; i < this.showInLevel4.Count; i++) {
                this.showInLevel4[i].SetActive(false);
            }
        }
        if (nowLevel >= 5) {
            for (int i = 0; i < this.hideInLevel5.Count; i++) {
                this.hideInLevel5[i].SetActive(false);
            }
            for (int i = 0; i < this.showInLevel5.Count; i++) {
                this.showInLevel5[i].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < this.hideInLevel5.Count; i++) {
                this.hideInLevel5[i].SetActive(true);
            }
            for (int i = 0; i < this.showInLevel5.Count; i++) {
                this.showInLevel5[i].SetActive(false);
            }
        }

    }
    [ContextMenu("playUpgrade1")]
    public void UpgrateToLevel1() {
        this.MainCameraRe.SetActive(false);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        this.cameraList[0].SetActive(true);
        this.cameraList[0].transform.DOMove(this.targetTransform[0].position, this.durationList[0]).SetEase(this.changeEase[0]).OnComplete(()=> {
            RenderSettings.skybox = this.rendingNewSkyBox;
            RenderSettings.fog = false;
            DOVirtual.DelayedCall(this.endTimeList[0], () => {
                this.cameraList[0].SetActive(false);
                this.MainCameraRe.SetActive(true);
                CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            }, false);
        });
    }

    [ContextMenu("playUpgrade2")]
    public void UpgrateToLevel2() {
        MainCameraRe.SetActive(false);
        cameraList[1].SetActive(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        npcCar[0].transform.position = new Vector3(npcStartpoint[0].transform.position.x, npcStartpoint[0].transform.position.y + 1, npcStartpoint[0].transform.position.z);
        npcCar[0].gameObject.SetActive(true);
        npcCar[0].gameObject.GetComponent<NpcCar>().enabled = false;
        npcCar[0].gameObject.GetComponent<NpcCar>().target = npcStartpoint[0];
        npcCar[0].backAction = () => {
            npcCar[1].transform.position = new Vector3(npcStartpoint[0].transform.position.x, npcStartpoint[0].transform.position.y + 1, npcStartpoint[0].transform.position.z);
            npcCar[1].gameObject.SetActive(true);
            npcCar[1].gameObject.GetComponent<NpcCar>().enabled = false;
            npcCar[1].gameObject.GetComponent<NpcCar>().target = npcStartpoint[0];
        };
        npcCar[2].transform.position = new Vector3(npcStartpoint[1].transform.position.x, npcStartpoint[1].transform.position.y + 1, npcStartpoint[1].transform.position.z);
        npcCar[2].gameObject.SetActive(true);
        npcCar[2].gameObject.GetComponent<NpcCar>().enabled = false;
        npcCar[2].gameObject.GetComponent<NpcCar>().target = npcStartpoint[1];
        npcCar[2].backAction = () => {
            npcCar[3].transform.position = new Vector3(npcStartpoint[1].transform.position.x, npcStartpoint[1].transform.position.y + 1, npcStartpoint[1].transform.position.z);
            npcCar[3].gameObject.SetActive(true);
            npcCar[3].gameObject.GetComponent<NpcCar>().enabled = false;
            npcCar[3].gameObject.GetComponent<NpcCar>().target = npcStartpoint[1];
            npcCar[3].backAction = () => {
                MainCameraRe.SetActive(true);
                cameraList[1].SetActive(false);
                CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            };
        };
    }

    [ContextMenu("playUpgrade3")]
    public void UpgrateToLevel3() {
        // Resets the level 3 objects to their old state first, so the change is visible even when
        // RecovryScene has already applied it.
        for (int i = 0; i < this.hideINLevel3.Count; i++) {
            this.hideINLevel3[i].SetActive(true);
        }
        for (int i = 0; i < this.showInLevel3.Count; i++) {
            this.showInLevel3[i].SetActive(false);
        }
        this.MainCameraRe.SetActive(false);
        this.cameraList[2].SetActive(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        // Waits watchTime, ignoring Time.timeScale, before the change starts; the hide tween
        // follows 0.01 seconds later.
        DOVirtual.DelayedCall(this.watchTime,()=> {
            DOVirtual.DelayedCall(0.01f,()=> {
                eeGames.Widget.UITween. ShowTween("UpgradeLevel3Hide",true);
            },false);
            // The old objects go at half of durationList[2]: with a value of 4 and watchTime 1,
            // that is 3 seconds after the call. The building animation then plays for
            // buildingAnimationTime before the new objects and the show tween appear, and the
            // camera returns endTimeList[2] seconds later.
            DOVirtual.DelayedCall(0.5f * this.durationList[2],()=> {
                for (int i = 0; i < this.hideINLevel3.Count; i++) {
                    this.hideINLevel3[i].SetActive(false);
                }
                CarParkGameRule.single.uiCtrl.PlayBuildingAnimation(this.buildingAnimationTime, () => {
                    for (int i = 0; i < this.showInLevel3.Count; i++) {
                        this.showInLevel3[i].SetActive(true);
                    }
                    eeGames.Widget.UITween.SetTweenShow("UpgradeLevel3Show");
                    CarParkGameRule.single.uiCtrl.buildingAnimation.SetActive(false);
                    eeGames.Widget.UITween.ShowTween("UpgradeLevel3Show", true);
                    DOVirtual.DelayedCall(this.endTimeList[2],()=> {
                        this.cameraList[2].SetActive(false);
                        this.MainCameraRe.SetActive(true);
                        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                    },false);
                    
                });

            },false);
        },true);
    }
    [ContextMenu("playUpgrade4")]
    public void UpgrateToLevel4() {
        // Same sequence as level 3, driven by the level 4 lists and index 3 of the timing lists.
        for (int i = 0; i < this.hideInLevel4.Count; i++) {
            this.hideInLevel4[i].SetActive(true);
        }
        for (int i = 0; i < this.showInLevel4.Count; i++) {
            this.showInLevel4[i].SetActive(false);
        }
        this.MainCameraRe.SetActive(false);
        this.cameraList[3].SetActive(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        DOVirtual.DelayedCall(this.watchTime, () => {
            DOVirtual.DelayedCall(0.01f, () => {
                eeGames.Widget.UITween.ShowTween("UpgradeLevel4Hide", true);
            }, false);
            DOVirtual.DelayedCall(0.5f * this.durationList[3], () => {
                for (int i = 0; i < this.hideInLevel4.Count; i++) {
                    this.hideInLevel4[i].SetActive(false);
                }
                CarParkGameRule.single.uiCtrl.PlayBuildingAnimation(this.buildingAnimationTime, () => {
                    for (int i = 0; i < this.showInLevel4.Count; i++) {
                        this.showInLevel4[i].SetActive(true);
                    }
                    eeGames.Widget.UITween.SetTweenShow("UpgradeLevel4Show");
                    CarParkGameRule.single.uiCtrl.buildingAnimation.SetActive(false);
                    eeGames.Widget.UITween.ShowTween("UpgradeLevel4Show", true);
                    DOVirtual.DelayedCall(this.endTimeList[3], () => {
                        this.cameraList[3].SetActive(false);
                        this.MainCameraRe.SetActive(true);
                        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                    }, false);

                } );

            }, false);
        }, true);
    }

    [ContextMenu("playUpgrade5")]
    public void UpgrateToLevel5() {
        // Same sequence as level 3, driven by the level 5 lists and index 4 of the timing lists.
        for (int i = 0; i < this.hideInLevel5.Count; i++) {
            this.hideInLevel5[i].SetActive(true);
        }
        for (int i = 0; i < this.showInLevel5.Count; i++) {
            this.showInLevel5[i].SetActive(false);
        }
        this.MainCameraRe.SetActive(false);
        this.cameraList[4].SetActive(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        DOVirtual.DelayedCall(this.watchTime, () => {
            DOVirtual.DelayedCall(0.01f, () => {
                eeGames.Widget.UITween.ShowTween("UpgradeLevel5Hide", true);
            }, false);
            DOVirtual.DelayedCall(0.5f * this.durationList[4], () => {
                for (int i = 0; i < this.hideInLevel5.Count; i++) {
                    this.hideInLevel5[i].SetActive(false);
                }
                CarParkGameRule.single.uiCtrl.PlayBuildingAnimation(this.buildingAnimationTime, () => {
                    for (int i = 0; i < this.showInLevel5.Count; i++) {
                        this.showInLevel5[i].SetActive(true);
                    }
                    eeGames.Widget.UITween.SetTweenShow("UpgradeLevel5Show");
                    CarParkGameRule.single.uiCtrl.buildingAnimation.SetActive(false);
                    eeGames.Widget.UITween.ShowTween("UpgradeLevel5Show", true);
                    DOVirtual.DelayedCall(this.endTimeList[4], () => {
                        this.cameraList[4].SetActive(false);
                        this.MainCameraRe.SetActive(true);
                        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                    }, false);

                } );

            }, false);
        }, true);
    }


    /// <summary>
    /// Levels outside 1 to 5 match no case and play nothing.
    /// </summary>
    public void UpgradeAnimation(int targetLevel) {
     

        switch (targetLevel) {
            case 1:
                UpgrateToLevel1();
                break;
            case 2:
                UpgrateToLevel2();
                break;
            case 3:
                UpgrateToLevel3();
                break;
            case 4:
                UpgrateToLevel4();
                break;
            case 5:
                UpgrateToLevel5();
                break;
        }

    }
}

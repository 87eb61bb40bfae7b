/*
 * Runs the career-mode map screen. On enable it clones map icons from template images for the
 * garbage cans, stations and loader points that careermanager holds, shows only the groups that
 * fit the vehicle being driven, and centers the map on the player's car. Every world position
 * becomes an icon position by taking world x and z and adding centeroffset. Picking a station or
 * loader point stores selectToTarget and shows the warp button. VehicleToPoint, reached through
 * the ad callback or UseMoneyToPoint, moves the car there and closes the screen, which makes
 * OnDisable remove the copied traffic guide and set TimeManager.scale back to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 事业界面的控制
/// </summary>
public class CareerUIManaget : MonoBehaviour {
    //垃圾车可移动到指定位置的要求价格
    public int passMoney = 90;
    /// <summary>
    /// Supplies the lists read here (hideGarbageCan, showGarbageCan, lastShowGarbageCan,
    /// allClearPoints, allLoaderClearPoints) and the counters nowGarageNUm and maxCollectGarageNUm
    /// that decide which groups OnEnable shows.
    /// </summary>
    public CareerManager careermanager;
    //放置地图图片的位置
    public UnityEngine.GameObject stationGroup;
    public UnityEngine.GameObject tianMaiGroup;
    public UnityEngine.GameObject garbageCanGroup;
    /// <summary>
    /// Added to world x and world z to get an anchored map position, e.g. a car at world x 10, z -4
    /// with offset (100, 50) lands at (110, 46).
    /// </summary>
    public Vector2 centeroffset;        // 各标志点偏移量
    public RectTransform map;           // 地图root
    public RectTransform center;        // 这个是画一半地图的需要的，有一个center标志点
    public ScrollRect scrollRect;       // 作用是ui滑动 
    public Image imagePlayer;           // 小地图上的车辆标志
    public float maxBigger = 5;         // 地图最大放大倍数
    public float maxSmller = 0.2f;        // 地图最小缩小倍数
    /// <summary>
    /// Changed only by the zoom buttons and held between maxSmller and maxBigger; icons positioned
    /// later get a scale of 1 / nowscale, the inverse of the zoom applied to center.
    /// </summary>
    private float nowscale = 1;         // 当前地图缩放倍数(大于1为放大)
    /// <summary>
    /// Its active state also gates the pay button in Update, and each selection path turns it on or
    /// off.
    /// </summary>
    public GameObject wtachAdToTargetPoint;
    public GameObject useMoneyButton;
    /// <summary>
    /// The passTransform of the last chosen station or loader point; VehicleToPoint reads it, so a
    /// selection must happen before any warp.
    /// </summary>
    Transform selectToTarget;
    //当前选择目标点位置序号
    private int buttonSlectedIndex;
    //garegeUIEx克隆到地图中的集合 
    public List<Image> garageCanUI;
    //垃圾站克隆到地图中的集合
    public List<Image> garageStationUI;
    //天脉克隆到地图中的集合
    public List<Image> tianMainUI;
    //在地图中场景垃圾桶模板
    public Image garageUIEX;
    //在地图中垃圾扣模板
    public Image garageStationEx;
    //在地图中天麦模板
    public Image tianMaiUIEX;
    //比较特殊，因为需要现实有相应的交互动画提示，所以需要场景中添加
    public GameObject minimapParent;
    /// <summary>
    /// Cans in showGarbageCan get the full sprite; cans in the other two lists get the not-full
    /// sprite.
    /// </summary>
    public Sprite fullGarageSprite;
    public Sprite notFullGarageSprite;
    GameObject garageCan;
    //需要显示的标记的集合
    public List<MiniMapPoint> points;
    //和场景垃圾站一一对应的按钮
    public UnityEngine.GameObject[] stationButton;
    //和场景天麦一一对应的按钮
    public UnityEngine.GameObject[] tianMianButton;
    /// <summary>
    /// The traffic guide copy is placed under this parent; trafficGroupCopy keeps the live copy so
    /// it can be destroyed before a new one is made and when the screen closes.
    /// </summary>
    public UnityEngine.GameObject trafficnavigationParent;
    public UnityEngine.GameObject trafficGroupCopied;
    UnityEngine.GameObject trafficGroupCopy;
    void Start() {
        // The ad button calls back here when its ad finishes, as the other reward screens set theirs.
        wtachAdToTargetPoint.GetComponent<RewardWatchAdButton>().finishWatchAdAction = VehicleToPoint;
    }

    //仅在事业模式更新和开启
    public void LocalSelected() {
        // Places the player icon from the car's x/z plus offset, turns it by the negated yaw so it
        // follows the car's heading on the flat map, then moves the map by the negated icon
        // position so the player sits at the map anchor; an icon at (110, 46) puts the map at
        // (-110, -46).
        Debug.Log("located", CarParkGameRule.single.userCar.gameObject);
        imagePlayer.rectTransform.anchoredPosition = new Vector2(CarParkGameRule.single.userCar.transform.position.x + centeroffset.x, CarParkGameRule.single.userCar.transform.position.z + centeroffset.y);
        imagePlayer.transform.localEulerAngles = -Vector3.forward * (CarParkGameRule.single.userCar.transform.eulerAngles.y);
        map.anchoredPosition = -imagePlayer.rectTransform.anchoredPosition;

    }

    /// <summary>
    /// Each call multiplies the zoom by addFloat, 1.2 by default: 1 goes to 1.2, then 1.44, and so
    /// on until it is capped at maxBigger. The same value is used on all three axes of center.
    /// </summary>
    public void BiggerButtonClicked(float addFloat = 1.2f) {
        //现在的大小去乘以百分之十，就是现在大小
        nowscale *= addFloat;
        if (nowscale >= maxBigger) {
            nowscale = maxBigger;
        }
        center.localScale = new Vector3(nowscale, nowscale, nowscale);
    }

    /// <summary>
    /// Each call divides the zoom: 1 goes to about 0.833, then 0.694, with a floor at maxSmller
    /// (0.2 by default).
    /// </summary>
    public void SmallerButtonClicked(float addFloat = 1.2f) {
        //现在的大小去除以百分之十，就是现在大小
        nowscale /= addFloat;
        if (nowscale <= maxSmller) {
            nowscale = maxSmller;
        }
        center.localScale = new Vector3(nowscale, nowscale, nowscale);
    }

    /// <summary>
    /// Deactivating the object fires OnDisable, which cleans up the guide copy and restores the
    /// time scale.
    /// </summary>
    public void BackButtonClicked() {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        // Checked every frame: the pay button shows only while the ad button is showing, no
        // rewarded ad is ready, and the player holds at least passMoney (90 by default).
        if (wtachAdToTargetPoint.activeInHierarchy && !SDKManager.Instance().IsRewardAdReady() && Main.Sington().GetUserData().money >= passMoney) {
            useMoneyButton.SetActive(true);
        } else {
            useMoneyButton.SetActive(false);
        }

    }
    /// <summary>
    /// Sets the game's own time scale to zero; OnDisable puts it back to 1.
    /// </summary>
    public void SetTimePause() {
        TimeManager.scale = 0;
    }
    //界面打开初始化
    public void OnEnable() {
        // The traffic guide is copied again on every open so the map shows the current route.
        Addnavigation();
        //地图UI要显示，地图UI随着场景垃圾站与场景垃圾桶显隐藏而显隐藏 
        //激活图标
        if (ModeInfo.GetSington().IsInCareerMode) {
            // Icons are built only on the first open; later calls only move and restyle the cans.
            UpdateGarageCan();
            UpdateGarageStation();
            UpdateTianMai();
            wtachAdToTargetPoint.SetActive(false);
            useMoneyButton.SetActive(false);

            // For the garbage truck, station icons appear only while nowGarageNUm is not zero.
            if (CarParkGameRule.single.nowControlType == NowControlCarType.garbagetruck) {
                garageUIEX.transform.parent.gameObject.SetActive(true);
                if (careermanager.nowGarageNUm == 0) {
                    garageStationEx.transform.parent.gameObject.SetActive(false);
                    stationGroup.SetActive(false);
                } else {
                    garageStationEx.transform.parent.gameObject.SetActive(true);
                    stationGroup.SetActive(true);

                    // When the map is reopened and a station button is still active, the warp
                    // target comes back from that button's index.
                    for (int i = 0; i < stationButton.Length; i++) {
                        // The loop does not stop at the first match, so if several buttons are
                        // active, the last one sets selectToTarget.
                        if (stationButton[i].activeInHierarchy) {
                            wtachAdToTargetPoint.SetActive(true);
                            selectToTarget = garageStationUI[i].GetComponent<SekectMapPoint>().garbageCanTransform.GetComponent<CareerClearGarbage>().passTransform;
                        }
                    }
                }
                // Once nowGarageNUm reaches the limit (for example 3 of 3), the can group is
                // hidden.
                if (careermanager.nowGarageNUm >= careermanager.maxCollectGarageNUm) {
                    garbageCanGroup.SetActive(false);
                } else {
                    garbageCanGroup.SetActive(true);
                }
                tianMaiUIEX.transform.parent.gameObject.SetActive(false);
                tianMaiGroup.SetActive(false);
            } else {
                // Any other vehicle sees only the loader points, and its warp target comes back
                // from tianMianButton in the same way as for stations.
                tianMaiUIEX.transform.parent.gameObject.SetActive(true);
                garageUIEX.transform.parent.gameObject.SetActive(false);
                garageStationEx.transform.parent.gameObject.SetActive(false);
                garbageCanGroup.SetActive(false);
                tianMaiGroup.SetActive(true);
                stationGroup.SetActive(false);
                for (int i = 0; i < tianMianButton.Length; i++) {
                    if (tianMianButton[i].activeInHierarchy) {
                        wtachAdToTargetPoint.SetActive(true);
                        selectToTarget = tianMainUI[i].GetComponent<SekectMapPoint>().garbageCanTransform.GetComponent<CareerLoaderClearGarbage>().passTransform;
                    }
                }
            }
        } else {
            // Outside career mode every icon group and both warp buttons are hidden.
            tianMaiUIEX.transform.parent.gameObject.SetActive(false);
            garageUIEX.transform.parent.gameObject.SetActive(false);
            garageStationEx.transform.parent.gameObject.SetActive(false);
            garbageCanGroup.SetActive(false);
            tianMaiGroup.SetActive(false);
            stationGroup.SetActive(false);
            wtachAdToTargetPoint.SetActive(false);
            useMoneyButton.SetActive(false);
        }
        //抓取usercar 给小地图上点定位
        LocalSelected();
        //展示引导
        DOVirtual.DelayedCall(1.5f, () => {
            // The true argument makes DOTween count these delays in unscaled time, so they still
            // fire while game time is slowed or stopped.
            AddGuide();
        }, true);
        //不然发不出
        DOVirtual.DelayedCall(1.0f, () => {
            // The scroll view is switched back on after one second if something had disabled it.
            if (!scrollRect.enabled) {
                scrollRect.enabled = true;
            }
        }, true);
    }
    //生成当前地图中垃圾桶集合
    public void UpdateGarageCan() {
        //如果没有则生成ui中的垃圾桶，用于复制，并存起来
        if (garageCanUI.Count == 0) {
            //得到开始值
            int index = 0;
            // All three loops run exactly their list's count, because the second and third
            // subtract index. For example, with hide 2, show 3, lastShow 1: the first loop runs i
            // 0..1, the second runs i 2..4 reading 0..2, then index becomes 3 and the third runs i
            // 3..3 reading 0.
            for (int i = index; i < careermanager.hideGarbageCan.Count + index; i++) {
                AddCanInMap(careermanager.hideGarbageCan[i]);
            }
            index += careermanager.hideGarbageCan.Count;

            for (int i = index; i < careermanager.showGarbageCan.Count + index; i++) {
                AddCanInMap(careermanager.showGarbageCan[i - index]);
            }
            index += careermanager.lastShowGarbageCan.Count;

            for (int i = index; i < careermanager.lastShowGarbageCan.Count + index; i++) {
                AddCanInMap(careermanager.lastShowGarbageCan[i - index]);
            }
            //隐藏UI中最初的物体模板
            garageUIEX.gameObject.SetActive(false);
        }
        //隐藏垃圾桶对应的界面UI
        for (int i = 0; i < careermanager.hideGarbageCan.Count; i++) {
            //更换到远好位置场景垃圾桶--ui图标的位置
            careermanager.hideGarbageCan[i].imageInMap.rectTransform.anchoredPosition = new Vector2(careermanager.hideGarbageCan[i].transform.position.x + centeroffset.x, careermanager.hideGarbageCan[i].transform.position.z + centeroffset.y);
            //缩放图标 
            careermanager.hideGarbageCan[i].imageInMap.transform.localScale = new Vector3(1f / nowscale, 1f / nowscale, 1f / nowscale); ;
            // Cans in the hidden list get the not-full sprite, a disabled button and no visible
            // icon.
            careermanager.hideGarbageCan[i].imageInMap.GetComponent<SekectMapPoint>().showImg.sprite = notFullGarageSprite;
            careermanager.hideGarbageCan[i].imageInMap.GetComponent<Button>().interactable = false;
            careermanager.hideGarbageCan[i].imageInMap.gameObject.SetActive(false);
        }
        //显示UI位置和当前值的缩放
        for (int i = 0; i < careermanager.showGarbageCan.Count; i++) {
            careermanager.showGarbageCan[i].imageInMap.rectTransform.anchoredPosition = new Vector2(careermanager.showGarbageCan[i].transform.position.x + centeroffset.x, careermanager.showGarbageCan[i].transform.position.z + centeroffset.y);
            careermanager.showGarbageCan[i].imageInMap.transform.localScale = new Vector3(1f / nowscale, 1f / nowscale, 1f / nowscale); ;
            // Only cans in showGarbageCan are visible and clickable, with the full sprite.
            careermanager.showGarbageCan[i].imageInMap.GetComponent<SekectMapPoint>().showImg.sprite = fullGarageSprite;
            careermanager.showGarbageCan[i].imageInMap.GetComponent<Button>().interactable = true;
            careermanager.showGarbageCan[i].imageInMap.gameObject.SetActive(true);

        }

        // Cans in lastShowGarbageCan are treated like the hidden list: not-full sprite, not
        // clickable, not shown.
        for (int i = 0; i < careermanager.lastShowGarbageCan.Count; i++) {
            careermanager.lastShowGarbageCan[i].imageInMap.rectTransform.anchoredPosition = new Vector2(careermanager.lastShowGarbageCan[i].transform.position.x + centeroffset.x, careermanager.lastShowGarbageCan[i].transform.position.z + centeroffset.y);
            careermanager.lastShowGarbageCan[i].imageInMap.transform.localScale = new Vector3(1f / nowscale, 1f / nowscale, 1f / nowscale);
            careermanager.lastShowGarbageCan[i].imageInMap.GetComponent<SekectMapPoint>().showImg.sprite = notFullGarageSprite;
            careermanager.lastShowGarbageCan[i].imageInMap.GetComponent<Button>().interactable = false;
            careermanager.lastShowGarbageCan[i].imageInMap.gameObject.SetActive(false);
        }

    }
    //添加场景垃圾桶至地图
    public void AddCanInMap(CareerGarbageCan inScene) {
        // Clones the template under the template's own parent and links both ways: the clone's
        // SekectMapPoint points at the scene can, and the can's imageInMap points at the clone.
        // UpdateGarageCan later positions the clone through imageInMap. The garageCan field keeps
        // only the most recent clone.
        garageCan = Instantiate(garageUIEX.gameObject);
        garageCan.name = "GarageCan";
        garageCanUI.Add(garageCan.GetComponent<Image>());
        garageCan.transform.SetParent(garageUIEX.transform.parent);
        garageCan.GetComponent<SekectMapPoint>().garbageCanTransform = inScene.transform;
        inScene.imageInMap = garageCan.GetComponent<Image>();
    }
    //更新所有垃圾站到界面 
    public void UpdateGarageStation() {
        // Built once. The icon at position i matches allClearPoints[i] and stationButton[i], which
        // StationClicked relies on. Position and scale are set only here, so later zoom changes do
        // not rescale these icons.
        if (garageStationUI.Count == 0) {
            //生成UI界面和场景的点
            for (int i = 0; i < careermanager.allClearPoints.Count; i++) {
                GameObject uiobj = Instantiate(garageStationEx.gameObject);
                uiobj.name = "GarageCan";
                garageStationUI.Add(uiobj.GetComponent<Image>());
                uiobj.GetComponent<SekectMapPoint>().garbageCanTransform = careermanager.allClearPoints[i].transform;
                uiobj.transform.SetParent(garageStationEx.transform.parent);
            }
            //隐藏UI没用物体
            garageStationEx.gameObject.SetActive(false);
            for (int i = 0; i < garageStationUI.Count; i++) {
                //显示位置
                garageStationUI[i].rectTransform.anchoredPosition = new Vector2(careermanager.allClearPoints[i].transform.position.x + centeroffset.x, careermanager.allClearPoints[i].transform.position.z + centeroffset.y);
                //改变尺寸
                garageStationUI[i].transform.localScale = new Vector3(1f / nowscale, 1f / nowscale, 1f / nowscale);
            }
        }
    }
    //更新天脉的UI物体的集合
    public void UpdateTianMai() {
        // Same one-time build for loader points; index i matches allLoaderClearPoints[i] and
        // tianMianButton[i].
        if (tianMainUI.Count == 0) {
            //生成UI至界面
            for (int i = 0; i < careermanager.allLoaderClearPoints.Count; i++) {
                GameObject uiobj = Instantiate(tianMaiUIEX.gameObject);
                uiobj.name = "GarageCan";
                tianMainUI.Add(uiobj.GetComponent<Image>());
                uiobj.GetComponent<SekectMapPoint>().garbageCanTransform = careermanager.allLoaderClearPoints[i].transform;
                uiobj.transform.SetParent(tianMaiUIEX.transform.parent);
            }
            //隐藏UI中无用物体
            tianMaiUIEX.gameObject.SetActive(false);
            for (int i = 0; i < tianMainUI.Count; i++) {
                tianMainUI[i].rectTransform.anchoredPosition = new Vector2(careermanager.allLoaderClearPoints[i].transform.position.x + centeroffset.x, careermanager.allLoaderClearPoints[i].transform.position.z + centeroffset.y);
                tianMainUI[i].transform.localScale = new Vector3(1f / nowscale, 1f / nowscale, 1f / nowscale); ;
            }
        }
    }
    //命令和标识的时候添加点
    public void AddPoint(MiniMapPoint miniPoint) {
        //防止同个点重复加载
        for (int i = 0; i < points.Count; i++) {
            // The same MiniMapPoint instance is never added twice; the check compares references.
            if (points[i] == miniPoint) {
                return;
            }
        }
        // A bare object with an Image is created under minimapParent and sized, colored and placed
        // from the point's own settings. Scale is reset to one after parenting, and the Vector2
        // position leaves z at 0.
        GameObject g = new GameObject();
        g.name = miniPoint.gameObject.name;
        miniPoint.inNewMap = g.AddComponent<Image>();
        miniPoint.inNewMap.sprite = miniPoint.pointSptite;
        g.transform.SetParent(minimapParent.transform);
        miniPoint.inNewMap.rectTransform.sizeDelta = new Vector2(miniPoint.width, miniPoint.height);
        g.transform.localScale = Vector3.one;
        miniPoint.inNewMap.color = miniPoint.uiColor;
        miniPoint.inNewMap.rectTransform.anchoredPosition3D = new Vector2(miniPoint.transform.position.x + centeroffset.x, miniPoint.transform.position.z + centeroffset.y);
        points.Add(miniPoint);
    }

    public void RemovePoint(MiniMapPoint miniPoint) {
        for (int i = 0; i < points.Count; i++) {
            // Only entries that still have a map image are removed, and that image object is
            // destroyed with them.
            if (points[i] == miniPoint && points[i].inNewMap != null) {
                Destroy(points[i].inNewMap.gameObject);
                points.RemoveAt(i);
            }
        }
    }


    //新方法
    public void StationClicked(int index) {
        //传递图标破碎的物体的值至UI界面
        //User data 抓取目标值传递至界面UI
        garageStationUI[index].GetComponent<SekectMapPoint>().GarbageCanButtonClicked();
        // Only the button at index stays active. The map is centered on the station icon the same
        // way LocalSelected centers the player. The target is the passTransform of the
        // CareerClearGarbage on the linked scene object.
        for (int i = 0; i < stationButton.Length; i++) {
            stationButton[i].SetActive(index == i);
        }
        buttonSlectedIndex = index;
        map.anchoredPosition = -(garageStationUI[index].rectTransform.anchoredPosition);
        wtachAdToTargetPoint.SetActive(true);
        selectToTarget = garageStationUI[buttonSlectedIndex].GetComponent<SekectMapPoint>().garbageCanTransform.GetComponent<CareerClearGarbage>().passTransform;
    }
    //恢复定位物体，需要时在调用
    public void MapImageClicked(Image img) {
        //find index
        for (int i = 0; i < garageStationUI.Count; i++) {
            // Stations are searched first, then loader points, by reference; the first match
            // handles the click, and an image in neither list does nothing.
            if (garageStationUI[i] == img) {
                buttonSlectedIndex = i;
                StationClicked(i);
                return;
            }
        }
        for (int i = 0; i < tianMainUI.Count; i++) {
            if (tianMainUI[i] == img) {
                buttonSlectedIndex = i;
                TianMaiButtonCLicked(i);
                return;
            }
        }
    }

    public void TianMaiButtonCLicked(int index) {
        // Mirrors StationClicked for loader points, reading the target from
        // CareerLoaderClearGarbage instead.
        tianMainUI[index].GetComponent<SekectMapPoint>().GarbageCanButtonClicked();
        for (int i = 0; i < tianMianButton.Length; i++) {
            tianMianButton[i].SetActive(index == i);
        }
        buttonSlectedIndex = index;
        map.anchoredPosition = -(tianMainUI[index].rectTransform.anchoredPosition);
        wtachAdToTargetPoint.SetActive(true);
        selectToTarget = tianMainUI[buttonSlectedIndex].GetComponent<SekectMapPoint>().garbageCanTransform.GetComponent<CareerLoaderClearGarbage>().passTransform;
    }

    public void ChangeFollow(GameObject _target) {
        // Points the mission arrow and the route at the new target, then copies the guide again so
        // the map shows the new route.
        CarParkGameRule.single.missionArrow.missionTarget = _target;
        CarParkGameRule.single.Addnavigation(_target);
        //重新添加引导面板
        Addnavigation();

    }
    //off
    public void ToggAllItem(SekectMapPoint _selectItem) {
        //隐藏付费按钮
        wtachAdToTargetPoint.SetActive(false);
        // Hides every station and loader button, deselects every icon in all three lists, then
        // selects only the given item; deselecting first is what leaves a single icon selected.
        for (int i = 0; i < stationButton.Length; i++) {
            stationButton[i].SetActive(false);
        }
        for (int i = 0; i < tianMianButton.Length; i++) {
            tianMianButton[i].SetActive(false);
        }
        for (int i = 0; i < garageCanUI.Count; i++) {
            garageCanUI[i].GetComponent<SekectMapPoint>().ToggleSelected(false);
        }
        for (int i = 0; i < garageStationUI.Count; i++) {
            garageStationUI[i].GetComponent<SekectMapPoint>().ToggleSelected(false);
        }
        for (int i = 0; i < tianMainUI.Count; i++) {
            tianMainUI[i].GetComponent<SekectMapPoint>().ToggleSelected(false);
        }
        _selectItem.ToggleSelected(true);

    }

    //传送至指定点
    public void VehicleToPoint() {
        // The body is made kinematic with zero velocity while it is moved, then made dynamic again
        // with zero velocity, so the car arrives without momentum. Any copied garbage is parented
        // to the car for the move and released afterwards.
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = true;
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (CarParkGameRule.single.garbageAnimationControl.copyGarbage != null)
        {
            CarParkGameRule.single.garbageAnimationControl.copyGarbage.transform.SetParent(CarParkGameRule.single.userCar.transform);
        }
        Debug.LogError("stop");
        // The car is placed 1 unit above the target so it does not start inside the ground.
        CarParkGameRule.single.userCar.transform.position = new Vector3(selectToTarget.position.x, selectToTarget.position.y + 1, selectToTarget.position.z);
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = false;
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (CarParkGameRule.single.garbageAnimationControl.copyGarbage != null)
            CarParkGameRule.single.garbageAnimationControl.copyGarbage.transform.SetParent(null);
        // Closing the screen triggers OnDisable.
        gameObject.SetActive(false);
    }

    public void UseMoneyToPoint() {
        // The balance check is in Update, which shows this button only when money is at least
        // passMoney.
        Main.Sington().GetUserData().money -= passMoney;
        VehicleToPoint();
    }
    public void Addnavigation() {

        // Both the scene navigation and the parent must exist. With no navigation targets the
        // method returns and keeps any earlier copy.
        if (CarParkGameRule.single.trafficNavitation != null && trafficnavigationParent != null) {

            if (CarParkGameRule.single.trafficNavitation.targetNavigationList.Count == 0)
                return;
            if (trafficGroupCopy != null) {
                Destroy(trafficGroupCopy);
            }
            // The copy comes from trafficGroupCopied when it is active in the scene, otherwise
            // from the car's mini 3D map navigation items.
            if (trafficGroupCopied.activeInHierarchy) {
                trafficGroupCopy = Instantiate(trafficGroupCopied, trafficGroupCopied.transform.position, trafficGroupCopied.transform.rotation);
            } else {

                GameObject showTrafficGroup = CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl>().mini3Dmap.NavigationItemParent().gameObject;
                trafficGroupCopy = Instantiate(showTrafficGroup, showTrafficGroup.transform.position, showTrafficGroup.transform.rotation);

            }
            // Parented without keeping the world transform, then reset, so the copy sits at the
            // parent's origin with no rotation and unit scale.
            trafficGroupCopy.transform.SetParent(trafficnavigationParent.transform, false);
            trafficGroupCopy.transform.localPosition = Vector3.zero;
            trafficGroupCopy.transform.localRotation = Quaternion.Euler(Vector3.zero);
            trafficGroupCopy.transform.localScale = Vector3.one;
            trafficGroupCopy.SetActive(true);
        }
    }

    //产生指引，指向最近的为收集等级
    string garbageHasClickedkey = "GarbageHasClicked";
    public void AddGuide() {
        // The tip appears only while the GarbageHasClicked count is below CareerMapHasOpen, and
        // each time it appears the count goes up by 1; with 3 opens and 1 earlier tip, it shows
        // and the count becomes 2.
        if (PlayerPrefs.GetInt(garbageHasClickedkey, 0) < PlayerPrefs.GetInt("CareerMapHasOpen", 0)) {
            //update key
            int value = PlayerPrefs.GetInt(garbageHasClickedkey, 0) + 1;
            PlayerPrefs.SetInt(garbageHasClickedkey, value);
            //createTipObjetc
            GameObject g = (GameObject)Instantiate(Resources.Load("GuideTip"));
            //寻找离玩家最近的垃圾桶图标
            float distance = 0;
            Image minImg = null;
            // Inactive icons never become minImg. The first active icon seeds the search, and each
            // later icon replaces it only when its map distance to the player icon is smaller.
            for (int i = 0; i < garageCanUI.Count; i++) {
                if (minImg == null || Vector2.Distance(imagePlayer.rectTransform.anchoredPosition, garageCanUI[i].rectTransform.anchoredPosition) < distance) {

                    if (garageCanUI[i].gameObject.activeInHierarchy) {
                        distance = Vector2.Distance(imagePlayer.rectTransform.anchoredPosition, garageCanUI[i].rectTransform.anchoredPosition);
                        minImg = garageCanUI[i];
                    }

                }
            }
            // The tip is created before the search, so it is destroyed again when no visible can
            // icon exists.
            if (minImg == null) {
                Destroy(g);
                return;
            }
            // Clicking the tip acts like clicking the nearest can icon, and the tip is placed at
            // that icon's world position.
            g.GetComponent<TipShow>().clickAction = new UnityEngine.Events.UnityAction(
                () => {
                    minImg.GetComponent<SekectMapPoint>().GarbageCanButtonClicked();
                }
            );
            g.GetComponent<TipShow>().SetPosition(minImg.transform.position, false);
        }
    }
    
    public void OnDisable() {
        // Removes the guide copy and sets the game time scale back to 1 whenever the screen
        // closes.
        if (trafficGroupCopy != null) {
            Destroy(trafficGroupCopy);
        }
        TimeManager.scale = 1f;
    }
 }

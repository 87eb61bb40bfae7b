/*
 * Runs the career garbage round. Start gathers the active bins and clear points among its
 * children, hides random bins down to startShow, restores saved tank count, level and experience
 * from PlayerPrefs, and spawns the truck at a random station. RemoveCurrentGarageCan handles each
 * collected bin: it pays the reward, adds experience, levels up at most once, and rotates bins
 * through the shown, recent and hidden lists, refilling shown bins when few remain. When the tank
 * count reaches capacity, all bins are hidden and navigation points to the nearest clear point.
 */
using UnityEngine;
using System.Collections.Generic;

public class CareerManager : MonoBehaviour
{
    public CareerUIManaget careerUI;

    public bool autoGetAllCan;
    //只是用来随机显示每次都不太一样的垃圾站
    public int randomStationIndex;
    /// <summary>
    /// nowClearLevel indexes expNeed; a value equal to expNeed.Count is the maximum level and has
    /// no next threshold.
    /// </summary>
    private int nowClearLevel;
    public int nowClearExp;
    public List<int> expNeed;
    /// <summary>
    /// Current tank fill in bins, saved under hasGetGarbageCan; it drives the fillNum icons and the
    /// capacity check in ChecIsFull.
    /// </summary>
    public int nowGarageNUm = 0;
    public const string hasGetGarbageCan = "HasGetGarBageCan";
    const string hasExp = "HasExp";
    const string nowLevel = "NoeLevel";
    public GarbageStationManager[] allStations;
    public List<CareerGarbageCan> showGarbageCan = new List<CareerGarbageCan>();
    public List<CareerGarbageCan> hideGarbageCan = new List<CareerGarbageCan>();
    public List<CareerGarbageCan> lastShowGarbageCan = new List<CareerGarbageCan>();
    public List<CareerClearGarbage> allClearPoints = new List<CareerClearGarbage>();
    public List<CareerLoaderClearGarbage> allLoaderClearPoints = new List<CareerLoaderClearGarbage>();
    /// <summary>
    /// startShow is the size Init trims the shown bins to, and the size RemoveCurrentGarageCan
    /// refills them to once they fall to minShow or below.
    /// </summary>
    [Header("开始时显示")]
    public int startShow = 20;
    [Header("少于多少显示时恢复到初始值")]
    public int minShow = 10;
    //最近随机数量
    public int maxLastShow = 5;
    //最大拥有垃圾量
    public int maxCollectGarageNUm = 10;
    //每个填满后的经验
    public int addExpOneCan = 10;
    public EasyPrefabNode parentPrefab;

    public GameObject harmfulPrefab;
    public GameObject ryclePrefab;
    public GameObject chikenPrefab;
    public GameObject otherPrefab;
    /// <summary>
    /// Counters for bins collected and loader clears in this session; they are not written to
    /// PlayerPrefs.
    /// </summary>
    public int hasClearCanNum;
    public int hasClearFillNum;
    public int clearGarbageCanReward = 4;
    public int clearLoaderReward = 8;

    void Start()
    {
        if (this.parentPrefab == null)
        {
            this.parentPrefab = this.gameObject.GetComponent<EasyPrefabNode>();
        }
        // Assets load before the child components are gathered, and Init runs before the station
        // index is picked because Init fills allStations; three stations give an index of 0, 1 or
        // 2.
        this.parentPrefab.LoadAsset();
        GetAllGarbageCan();
        Init();
        InitData();
        randomStationIndex = UnityEngine.Random.Range(0, this.allStations.Length);
        careerUI = CarParkGameRule.single.uiManager;
        if (careerUI.careermanager != this)
        {
            careerUI.careermanager = this;
        }
        CarParkGameRule.single.LoadVehicleInLevel(CarType.GarbageTruck, this.allStations[randomStationIndex].garbageStartPoint.transform, 1f);
    }

    public void InitData()
    {
        GameDataEditor.GDECarData carData = Main.Sington().TryGetCustom<GameDataEditor.GDECarData>(Main.Sington().GetUserData().nowcar);
        // The (int) cast truncates: tankStart 5, nowLevel 3 and addTank 1.5 give 9.5 and a
        // capacity of 9; maxNum icons from index 9 on are hidden.
        this.maxCollectGarageNUm = (int)(carData.tankStart + carData.nowLevel * carData.addTank);
        for (int i = 0; i < CarParkGameRule.single.uiCtrl.maxNum.Length; i++)
        {
            if (i < this.maxCollectGarageNUm)
            {
                CarParkGameRule.single.uiCtrl.maxNum[i].SetActive(true);
            }
            else
            {
                CarParkGameRule.single.uiCtrl.maxNum[i].SetActive(false);
            }
        }

        this.nowGarageNUm = PlayerPrefs.GetInt(CareerManager.hasGetGarbageCan, 0);
        this.nowClearLevel = PlayerPrefs.GetInt(CareerManager.nowLevel, 0);
        this.nowClearExp = PlayerPrefs.GetInt(CareerManager.hasExp, 0);

        // Clear points are offered only when a saved tank already holds garbage; loader points
        // start hidden.
        if (this.nowGarageNUm > 0)
        {
            this.ToggleAllClearPoint(true);
        }
        else
        {
            this.ToggleAllClearPoint(false);
        }
        this.ToggleAllLoaderClearPoint(false);
        this.UpdateUiShow();
        CarParkGameRule.single.enviormentControl.RecovryScene(this.nowClearLevel);
    }

    public void UpdateUiShow()
    {
        for (int i = 0; i < CarParkGameRule.single.uiCtrl.fillNum.Length; i++)
        {
            if (i < this.nowGarageNUm)
            {
                CarParkGameRule.single.uiCtrl.fillNum[i].SetActive(true);
            }
            else
            {
                CarParkGameRule.single.uiCtrl.fillNum[i].SetActive(false);
            }
        }
        // At max level the bar is full; otherwise it shows the fraction of the current threshold,
        // e.g. 15 of 30 experience fills it halfway.
        if (this.nowClearLevel == expNeed.Count)
        {
            CarParkGameRule.single.uiCtrl.clearLevelText.text = "Max";
            CarParkGameRule.single.uiCtrl.clearProgress.fillAmount = 1;

        }
        else
        {
            Debug.Log("nowClearExp" + this.nowClearExp + "----" + this.expNeed[this.nowClearLevel]);
            CarParkGameRule.single.uiCtrl.clearLevelText.text = "Lv" + this.nowClearLevel;
            CarParkGameRule.single.uiCtrl.clearProgress.fillAmount = (float)this.nowClearExp / (float)this.expNeed[this.nowClearLevel];

        }

    }

    public void Init()
    {
        // With autoGetAllCan the lists are gathered again, replacing what Start collected.
        if (this.autoGetAllCan)
        {
            GetAllGarbageCan();
        }
        this.allStations = MonoBehaviour.FindObjectsOfType<GarbageStationManager>();

        int randomIndex = 0;
        // Randomly moves the surplus over startShow to the hidden list: 30 found with startShow 20
        // hides 10; with 20 or fewer the count is zero or negative and nothing is hidden.
        int repeatTimes = this.showGarbageCan.Count - this.startShow;
        for (int i = 0; i < repeatTimes; i++)
        {
            randomIndex = UnityEngine.Random.Range(0, this.showGarbageCan.Count);
            CareerGarbageCan TempGarbageCan = this.showGarbageCan[randomIndex];
            showGarbageCan.Remove(TempGarbageCan);
            hideGarbageCan.Add(TempGarbageCan);
            TempGarbageCan.SetHide();

        }
        for (int i = 0; i < this.showGarbageCan.Count; i++)
        {
            this.showGarbageCan[i].SetShow();
        }

    }
    [ContextMenu("GetAllGarbageCan")]
    public void GetAllGarbageCan()
    {
        // These overloads replace each list's contents with components on active children only;
        // inactive children are left out.
        this.gameObject.GetComponentsInChildren<CareerGarbageCan>(this.showGarbageCan);
        this.gameObject.GetComponentsInChildren<CareerClearGarbage>(this.allClearPoints);
        this.gameObject.GetComponentsInChildren<CareerLoaderClearGarbage>(this.allLoaderClearPoints);
    }

    public void RemoveCurrentGarageCan(CareerGarbageCan garageCan)
    {
        // Reward and experience are applied per bin, and the new experience and tank count are
        // saved before the level check.
        Main.Sington().GetUserData().money += this.clearGarbageCanReward;

        hasClearCanNum++;
        this.nowGarageNUm++;
        this.nowClearExp += this.addExpOneCan;

        PlayerPrefs.SetInt(CareerManager.hasExp, this.nowClearExp);
        PlayerPrefs.SetInt(CareerManager.hasGetGarbageCan, this.nowGarageNUm);
        // At most one level per call, with surplus carried over: threshold 30 and experience 25 +
        // 10 give one level with 5 left; no check runs once the level equals expNeed.Count.
        if (this.nowClearLevel < this.expNeed.Count)
        {
            if (this.nowClearExp >= this.expNeed[this.nowClearLevel])
            {
                this.nowClearExp -= this.expNeed[this.nowClearLevel];
                PlayerPrefs.SetInt(CareerManager.hasExp, this.nowClearExp);
                this.nowClearLevel += 1;
                PlayerPrefs.SetInt(CareerManager.nowLevel, this.nowClearLevel);
                CarParkGameRule.single.enviormentControl.UpgradeAnimation(nowClearLevel);
            }

        }
        UpdateUiShow();

        // A collected bin waits in lastShowGarbageCan and goes back to the hidden pool only after
        // maxLastShow newer collections, so it is not offered again straight away.
        this.lastShowGarbageCan.Add(garageCan);
        this.showGarbageCan.Remove(garageCan);
        if (this.lastShowGarbageCan.Count > this.maxLastShow)
        {
            this.hideGarbageCan.Add(this.lastShowGarbageCan[0]);
            this.lastShowGarbageCan.RemoveAt(0);

        }

        // The refill draws random hidden bins up to startShow: 10 shown with startShow 20 brings
        // back 10, each reset so its latches and park state start clean.
        if (this.showGarbageCan.Count <= this.minShow)
        {
            int repeatTimes = this.startShow - this.showGarbageCan.Count;
            for (int i = 0; i < repeatTimes; i++)
            {
                int randomIndex = UnityEngine.Random.Range(0, this.hideGarbageCan.Count);
                CareerGarbageCan TempGarbageCan = this.hideGarbageCan[randomIndex];
                this.hideGarbageCan.Remove(TempGarbageCan);
                this.showGarbageCan.Add(TempGarbageCan);
                TempGarbageCan.ResetGarbage();
                TempGarbageCan.SetShow();

            }
        }
        // Capacity is checked after the lists settle, and clear points are shown and re-armed
        // after every collection.
        this.ChecIsFull();
        this.ToggleAllClearPoint(true);

    }

    /// <summary>
    /// Full means nowGarageNUm ≥ maxCollectGarageNUm; every shown bin is hidden and navigation
    /// targets the clear point nearest the car.
    /// </summary>
    public void ChecIsFull()
    {
        if (this.nowGarageNUm >= this.maxCollectGarageNUm)
        {
            this.ToggleShowGarbageCan(false);
            CarParkGameRule.single.Addnavigation(this.CalculateMinDistance());
        }
    }

    /// <summary>
    /// Linear scan where the first point seeds the minimum and ties keep the earlier point; an
    /// empty list returns null.
    /// </summary>
    public GameObject CalculateMinDistance()
    {
        float minDistance = 0;
        GameObject currentMinTarget = null;
        for (int i = 0; i < this.allClearPoints.Count; i++)
        {
            float distance = Vector3.Distance(this.allClearPoints[i].transform.position, CarParkGameRule.single.userCar.transform.position);
            if (currentMinTarget != null)
            {
                if (distance < minDistance)
                {
                    minDistance = distance;
                    currentMinTarget = this.allClearPoints[i].gameObject;
                }
            }
            else
            {
                minDistance = distance;
                currentMinTarget = this.allClearPoints[i].gameObject;
            }
        }
        return currentMinTarget;
    }

    /// <summary>
    /// Same nearest-point scan over loader clear points, with the result passed straight to
    /// Addnavigation.
    /// </summary>
    public void AddFillNavigation()
    {
        float minDistance = 0;
        GameObject currentMinTarget = null;
        for (int i = 0; i < this.allLoaderClearPoints.Count; i++)
        {
            float distance = Vector3.Distance(this.allLoaderClearPoints[i].transform.position, CarParkGameRule.single.userCar.transform.position);
            if (currentMinTarget != null)
            {
                if (distance < minDistance)
                {
                    minDistance = distance;
                    currentMinTarget = this.allLoaderClearPoints[i].gameObject;
                }
            }
            else
            {
                minDistance = distance;
                currentMinTarget = this.allLoaderClearPoints[i].gameObject;
            }
        }
        CarParkGameRule.single.Addnavigation(currentMinTarget);
    }
    /// <summary>
    /// Showing also calls ResetInfo, so every point is re-armed; hiding only hides.
    /// </summary>
    public void ToggleAllClearPoint(bool flag)
    {
        for (int i = 0; i < this.allClearPoints.Count; i++)
        {
            if (flag)
            {
                this.allClearPoints[i].SetShow();
                this.allClearPoints[i].ResetInfo();
            }
            else
            {
                this.allClearPoints[i].SetHide();
            }
        }
    }

    public void ToggleAllLoaderClearPoint(bool flag)
    {
        for (int i = 0; i < this.allLoaderClearPoints.Count; i++)
        {
            if (flag)
            {
                this.allLoaderClearPoints[i].SetShow();
                this.allLoaderClearPoints[i].ResetInfo();
            }
            else
            {
                this.allLoaderClearPoints[i].SetHide();
            }
        }
    }
    /// <summary>
    /// Editor context-menu entries that hide or show all currently shown bins.
    /// </summary>
    [ContextMenu("playfalse")]
    public void Test()
    {
        ToggleShowGarbageCan(false);
    }

    [ContextMenu("playfalse2")]
    public void Test2()
    {
        ToggleShowGarbageCan(true);
    }

    /// <summary>
    /// Only bins in showGarbageCan are affected; hidden and recent bins keep their state.
    /// </summary>
    public void ToggleShowGarbageCan(bool flag)
    {
        if (flag)
        {
            for (int i = 0; i < this.showGarbageCan.Count; i++)
            {
                this.showGarbageCan[i].SetShow();
            }
        }
        else
        {
            for (int i = 0; i < this.showGarbageCan.Count; i++)
            {
                this.showGarbageCan[i].SetHide();
            }
        }
    }

}

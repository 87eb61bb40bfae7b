/*
 * Stores the current game mode and one unlock flag per mode in PlayerPrefs, reached through a
 * singleton that is created on first request and survives scene loads. The properties read and
 * write prefs on every access, so values persist immediately and nothing is cached apart from the
 * nowModeType mirror. The first time prefs are initialised, Level mode is made current and is the
 * only mode unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeInfo : MonoBehaviour
{
    public enum ModeType
    {
        Career, Free, Level
    }
    public ModeType nowModeType;

    /// <summary>
    /// Pref key names; changing one leaves any value already saved under the old name unread.
    /// </summary>
    public string _NowGameTypeIndex = "NowGameTypeIndex";
    public string _CareerModeIsUnLock = "CareerModeIsUnLock";
    public string _FreeModeIsUnLock = "FreeModeIsUnLock";
    public string _LevelModeIsUnLock = "LevelModeIsUnLock";

    static ModeInfo sington;
    /// <summary>
    /// Only this method assigns the static, so a ModeInfo placed in a scene is not returned here
    /// and can exist alongside the one created.
    /// </summary>
    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject go = new GameObject();
            go.name = "ModeInfoSington";
            DontDestroyOnLoad(go);
            sington = go.AddComponent<ModeInfo>();
        }
        return sington;
    }
    void Awake()
    {
        // AddComponent on an active object runs Awake at once, so the first-run defaults are saved
        // before GetSington returns.
        GameStartSet();
    }
    public void GameStartSet()
    {
        // The FristTime_Set flag limits this seeding to one run until prefs are cleared; after
        // that, saved choices are kept.
        if (PlayerPrefs.GetInt("FristTime_Set", 0) == 0)
        {
            PlayerPrefs.SetInt(_NowGameTypeIndex, (int)ModeType.Level);
            PlayerPrefs.SetInt(_LevelModeIsUnLock, 1);  //开放关卡模式
            PlayerPrefs.SetInt(_FreeModeIsUnLock, 0);   //关闭自由模式
            PlayerPrefs.SetInt(_CareerModeIsUnLock, 0); //关闭生涯模式

            PlayerPrefs.SetInt("FristTime_Set", 1);
        }

    }
    public bool FreeModeIsUnlock
    {
        get
        {
            // Any non-zero stored value reads as unlocked, and a missing key reads as locked.
            return PlayerPrefs.GetInt(_FreeModeIsUnLock, 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt(_FreeModeIsUnLock, value ? 1 : 0);
        }
    }
    public bool LevelModeIsUnlock
    {
        get
        {
            return PlayerPrefs.GetInt(_LevelModeIsUnLock, 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt(_LevelModeIsUnLock, value ? 1 : 0);
        }
    }
    public bool CareerModeIsUnlock
    {
        get
        {
            return PlayerPrefs.GetInt(_CareerModeIsUnLock, 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt(_CareerModeIsUnLock, value ? 1 : 0);
        }
    }
    public ModeType NowModeInfo
    {
        get
        {
            // Reading with no default means a missing key yields 0, which casts to Career.
            nowModeType = (ModeType)PlayerPrefs.GetInt(_NowGameTypeIndex);
            return nowModeType;
        }
        set
        {
            nowModeType = value;
            PlayerPrefs.SetInt(_NowGameTypeIndex, (int)nowModeType);
        }
    }
    public bool IsInFreeMode
    {
        get
        {
            if (NowModeInfo == ModeType.Free)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            // Assigning false does nothing; a mode is left only by setting another mode's flag to
            // true.
            if (value)
            {
                NowModeInfo = ModeType.Free;
            }
        }
    }
    public bool IsInLevelMode
    {
        get
        {
            if (NowModeInfo == ModeType.Level)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                NowModeInfo = ModeType.Level;
            }
        }
    }
    public bool IsInCareerMode
    {
        get
        {
            if (NowModeInfo == ModeType.Career)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                NowModeInfo = ModeType.Career;
            }
        }
    }
}

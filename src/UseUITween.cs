/*
 * Switches a UITween between its target and shown state based on a condition: a rewarded ad being
 * ready, useGameobject being active, or both with useTwo. OnEnable applies the state at once.
 * Update then calls UITween only when the single condition changes, tracked in preFlagShow.
 */
using UnityEngine;
using eeGames.Widget;

public class UseUITween : MonoBehaviour
{
    /// <summary>
    /// Last applied state, true when the tween was set to its target; it lets Update call UITween
    /// only on a change.
    /// </summary>
    private bool preFlagShow;
    public bool isUseTween;
    
    public bool isUseGameObjectActive;
    public GameObject useGameobject;
    public bool attachActive;
    public GameObject attachTarget;
    public bool useTwo;
    public string tweenName;

    void OnEnable()
    {
        if (isUseTween)
        {
            if (!isUseGameObjectActive)
            {
                if (SDKManager.Instance().IsRewardAdReady())
                {
                    UITween.SetTweenTarget(tweenName);
                    preFlagShow = true;
                }
                else
                {
                    UITween.SetTweenShow(tweenName);
                    preFlagShow = false;
                }
            }
            else
            {
                // useGameobject must be assigned whenever isUseGameObjectActive or useTwo is set.
                if (useGameobject.activeSelf)
                {
                    UITween.SetTweenTarget(tweenName);
                    preFlagShow = true;
                }
                else
                {
                    UITween.SetTweenShow(tweenName);
                    preFlagShow = false;
                }
            }
        }

        if(useTwo)
        {
            if (SDKManager.Instance().IsRewardAdReady() && useGameobject.activeSelf)
            {
                UITween.SetTweenTarget(tweenName);
                preFlagShow = true;
            }
            else
            {
                UITween.SetTweenShow(tweenName);
                preFlagShow = false;
            }
        }
        
        
    }

	// Use this for initialization
	void Start () 
    {
        
	}

    // Update is called once per frame
    void Update()
    {
        // Runs even with isUseTween off so preFlagShow stays current; only the UITween calls
        // depend on isUseTween. Example: an ad that was not ready becoming ready sets the target
        // once, and later frames skip the call.
        if (!isUseGameObjectActive)
        {
            if (SDKManager.Instance().IsRewardAdReady())
            {
                if (isUseTween && !preFlagShow)
                {
                    UITween.SetTweenTarget(tweenName);
                }
                preFlagShow = true;
            }
            else
            {
                if (isUseTween && preFlagShow)
                {
                    UITween.SetTweenShow(tweenName);
                }
                preFlagShow = false;
            }
        }
        else
        {
            if (useGameobject.activeSelf)
            {
                if (isUseTween && !preFlagShow)
                {
                    UITween.SetTweenTarget(tweenName);
                }
                preFlagShow = true;
            }
            else
            {
                if (isUseTween && preFlagShow)
                {
                    UITween.SetTweenShow(tweenName);
                }
                preFlagShow = false;
            }
        }

        if (useTwo)
        {
            // Unlike the branch above, this sets the tween on every frame and overwrites
            // preFlagShow, so with useTwo its result wins over the single-condition state each
            // frame.
            if (SDKManager.Instance().IsRewardAdReady() && useGameobject.activeSelf)
            {
                UITween.SetTweenTarget(tweenName);
                preFlagShow = true;
            }
            else
            {
                UITween.SetTweenShow(tweenName);
                preFlagShow = false;
            }
        }
    }
}

/*
 * Base class for a UI text counter that counts up or down from the shown number to a new target
 * over one second. Subclasses override DoUpdate, which runs as a coroutine while the object is
 * enabled, and pass fresh values to FreashCoins. FreshFlag is cleared while a count runs and
 * blocks new targets until the count ends. The very first value is written straight to the text
 * with no animation or sound.
 */
using GameDataEditor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberShowWithAnim : MonoBehaviour {

    public Text text;
    /// <summary>
    /// Holds the last target; the first FreashCoins call replaces it before it is ever shown.
    /// </summary>
    int money = 232;

    bool firstEnter = true;
    bool FreshFlag = true;

    Coroutine updateCoroutine;

    // Use this for initialization

    void Start () {
		
	}
    public virtual void OnEnable()
    {
        StartUpdate();
    }
    public virtual void OnDisable()
    {
        StopUpdate();
        // A disable stops a running count with its callback, so it ends here at its target.
        if (!FreshFlag)
        {
            FreshFlag = true;
            text.text = money.ToString();
        }
    }
    public void StartUpdate()
    {
        // Only the DoUpdate coroutine is kept here; the counting coroutine started by FreashCoins
        // has no stored handle.
        updateCoroutine = StartCoroutine(DoUpdate());
    }
    public void StopUpdate()
    {
        if (updateCoroutine != null)
        {
            StopCoroutine(updateCoroutine);
            updateCoroutine = null;
        }
    }

    public virtual IEnumerator DoUpdate()
    {
        yield return null;
    }


    /// <summary>
    /// Waits on real time, so it keeps advancing while the time scale is zero, unlike
    /// WaitForSeconds.
    /// </summary>
    public static class CoroutineUtil
    {
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }


    #region 钱

    public void FreashCoins(int targetNumber)
    {
        // A target that arrives during a count is dropped rather than queued, so a later call has
        // to supply it again.
        if(!FreshFlag)
        {
            return;
        }
        if(firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;
        }

        if (targetNumber != money)
        {
            
            FreshFlag = false;
            money = targetNumber;
            // Counting starts from the number on screen, so the text must hold a plain integer or
            // int.Parse throws.
            int nowMoney = int.Parse(text.text.ToString());
            StartCoroutine(DoAnim(text, nowMoney, targetNumber, 1f,
                () => { FreshFlag = true;
                    }));
            DarkTonic.MasterAudio.MasterAudio.PlaySound("GetReward");
        }
    }


    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0;
        while (timer <= time)
        {
                // Unscaled time is used while TimeManager.scale is zero, so the count still
                // finishes during a pause.
                if (TimeManager.scale == 0)
                {
                    timer += Time.unscaledDeltaTime;
                }
                else
                {
                    timer += Time.deltaTime;
                }

            // Progress is capped at 1: counting from 100 to 200 over 1 second shows 125 at 0.25
            // seconds.
            numberText.text = (int)(from + Mathf.Min(timer / time, 1) * (to - from)) + "";
            yield return null;
        }
        // The loop can end on a frame short of the target, so the exact value is written once more
        // before the callback.
        numberText.text = to + "";
        if (callback != null)
        {
            callback();
        }
    }
    #endregion

}

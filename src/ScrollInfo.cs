/*
 * Shows the entries of infoScrollTween one at a time, each for infoSingleDuration plus
 * infoTweenDuration. showDelayTimeLeft doubles as a mode flag. At -20 it means no pending delay,
 * and the idle component restarts scrolling once the random randomShowScrollLeft pause runs out. A
 * positive value from BeginScorllWithDelay counts down and starts scrolling at zero. EndScroll
 * hides the root by scaling it to zero, and BeginScorll restores it.
 */
using UnityEngine;
using eeGames.Widget;

public class ScrollInfo : MonoBehaviour {
    public RectTransform root;
    public RectTransform[] infosRoot;
    public UITween[] infoScrollTween; 
    /// <summary>
    /// -1 means loop forever. A positive count is the number of passes through all entries.
    /// </summary>
    public int loopInfoCount = -1;
    public int currentInfoIndex=0;

    public float infoSingleDuration = 2;
    public float infoTweenDuration = 1;

    public float nextInfoLeftTime = 0;
    public int currentLoopInfoLeftCount=-1;

    public float showDelayTimeLeft = -1;
    public float currentPercentPosition;

    public float movePercentSpeed;
    public Vector3 positionLerpLow;
    public Vector3 positionLerpHeigth;
    public Vector3 tempTargetPosition;

    public bool isScroll;
    public Vector2 randomShowScrollRandom = new Vector2(4, 6);

    public float randomShowScrollLeft;
    public bool stateThereAnyway;
    void Start()
    {
        // -20 marks no pending delay. randomShowScrollLeft starts at 0, so the first idle Update
        // starts scrolling at once.
        showDelayTimeLeft = -20;
        HideAll();
        if (stateThereAnyway)
        {
            this.enabled = false;
            if (infoScrollTween.Length>0)
            {
                // Range(0, n*100) % n still yields an index in 0..n-1. The chosen entry is set
                // directly, and the component is disabled so it never scrolls.
                infoScrollTween[UnityEngine.Random.Range(0, infoScrollTween.Length * 100) % infoScrollTween.Length].SetTarget();
            }
        
        }
    }
    void Update()
    {
        if (isScroll)
        {
            nextInfoLeftTime -= Time.deltaTime;

            if (nextInfoLeftTime <= 0)
            {
                ShowNextInfo();
            }
        }
        else
        {
            // The random countdown only runs while not scrolling and with no delay pending. After
            // EndScroll this gives a 4–6 s pause, by default, before scrolling restarts.
            if (showDelayTimeLeft<-10)
            { 
                     if (randomShowScrollLeft<=0)
                     { 
                          BeginScorll();
                     }
                     else
                     { 
                            randomShowScrollLeft -=Time.deltaTime;
                     }
            
            }
       
        }


        // A delay that has just passed zero (between -10 and 0) starts scrolling. BeginScorll then
        // sets -20, which stops the countdown branch.
        if (showDelayTimeLeft <= 0 && showDelayTimeLeft>-10)
        {
             BeginScorll();

        }
        else if (showDelayTimeLeft>-20)
        {
            showDelayTimeLeft -=Time.deltaTime;
        }

    }

    public void BeginScorllWithDelay(float delayTime)
    {
        showDelayTimeLeft = delayTime;
        enabled = true;
    }
    [ContextMenu("BeginScorll")]
    public void BeginScorll()
    {
        showDelayTimeLeft = -20;
        randomShowScrollLeft= UnityEngine.Random.Range(randomShowScrollRandom.x, randomShowScrollRandom.y);
        isScroll = true;
        currentLoopInfoLeftCount = loopInfoCount;
        HideAll();
        // Index -1 makes the ShowNextInfo call below show entry 0.
        this.currentInfoIndex = -1;
        ShowNextInfo();
        this.root.localScale = Vector3.one;
    }
    //全部乡下移动
    public void HideAll()
    {
        for (int i = 0; i < infoScrollTween.Length; i++)
        {
            ToggleInfo(i, false,false);
        }
    }

    //显示下一条信息
    public void ShowNextInfo()
    {
        // Each advance schedules the next one after one display period plus one tween.
        this.nextInfoLeftTime = infoSingleDuration + infoTweenDuration;
        ToggleInfo(currentInfoIndex, false);
        // Reached only on the call after the last pass. At that point the index was left parked at
        // Length.
        if (currentInfoIndex == infoScrollTween.Length)
        {
            EndScroll();
        }

        currentInfoIndex++;
        // Example with 3 entries and loopInfoCount 1: advancing from 2 to 3 drops the count to 0,
        // so the index stays at 3. Only the hide tween's time is then waited, and the next call
        // ends the scroll. With a count of 2, the first pass wraps to 0 instead.
        if (currentInfoIndex == infoScrollTween.Length)
        {//刷新下一轮循环的次数
            if (loopInfoCount != -1)
            { 
                 currentLoopInfoLeftCount--;
            }
            

            //如果没有穷尽的循环，而且剩下循环的次数大于0
            if (loopInfoCount == -1 || currentLoopInfoLeftCount > 0)
            {
                currentInfoIndex %= infoScrollTween.Length;
            }
            else
            {
                 nextInfoLeftTime = infoTweenDuration;
            }
        }

        ToggleInfo(currentInfoIndex, true);
    }
    
    /// <summary>
    /// Returns the tween's length plus its delay, or 0 for an out-of-range index or an instant
    /// show/hide. Out-of-range indexes such as -1 or Length are silently ignored.
    /// </summary>
    public float ToggleInfo(int targetIndex, bool showFlag, bool withTween = true)
    {
        float time = 0;
        if (targetIndex < 0 || targetIndex > infoScrollTween.Length-1 )
        {
            return time;
        }
        if (showFlag)
        {
            if (withTween)
            {   
                infoScrollTween[targetIndex].showTime = this.infoTweenDuration;
                infoScrollTween[targetIndex].Show();
                time = infoScrollTween[targetIndex].showTime + infoScrollTween[targetIndex].showDelayTime;
            }
            else
            {
                infoScrollTween[targetIndex].SetShow();
            }
        }
        else
        {
            if (withTween)
            {
                infoScrollTween[targetIndex].hideTime =this.infoTweenDuration;
                infoScrollTween[targetIndex].Hide();
                time = infoScrollTween[targetIndex].hideTime + infoScrollTween[targetIndex].hideDelayTime;
            }
            else
            {
                infoScrollTween[targetIndex].SetHide();
            }
        }
        return time;
    }

    public void ResumeScroll()
    {
        isScroll = true;
    }
    public void PauseScroll()
    {
        isScroll = false;
    }

    //循环结束
    public void EndScroll()
    {
        // The zero scale hides every entry at once. BeginScorll restores scale one.
        currentPercentPosition = 0;
        isScroll = false;
        this.root.localScale = Vector3.zero;
    }
}

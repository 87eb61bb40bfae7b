/*
 * Animates a copy of a UI object through three chained tweens: a rise, a flight to the scene's
 * FinalPosition marker, then a fade after which the copy is destroyed. Setting isUseAni3 skips the
 * flight even when a marker exists. Stage lengths are shares of animTime, and all tweens update
 * independently of time scale, so they still run while the game is paused.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class GetRewardAnim : MonoBehaviour
{
    public Transform targetText;          //需要飞到空中的UI对象
    public bool isUseAni3 = false;
    public float animTime = 2.0f;       //飞行需要的时间
    public float moveUpDistance = 40; //上浮的距离
    public float moveUpTimePecent= 0.5f;
    float disappearTimepesent = 0.1f;
    public Ease loopType = Ease.OutExpo;
    // Use this for initialization
    void Start()
    {

    }
    //浮动文本
    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if (targetText)
        {
            // Each call makes its own copy, which every later stage receives, so several rewards
            // can be in the air at once.
            Transform copy = Instantiate(targetText, targetText.position, targetText.rotation);
            copy.gameObject.SetActive(true);
            copy.parent = targetText.parent;
            copy.localScale = Vector3.one;
            copy.DOMoveY(copy.position.y + moveUpDistance, animTime * moveUpTimePecent
                ).SetUpdate(true).OnComplete(() => Anim2(copy));
        }
    }
    public void Anim2(Transform copy)
    {
        // With the defaults this gives 2 × (1 − 0.5 − 0.1) = 0.8 seconds of flight, between a 1
        // second rise and a 0.2 second fade.
        float setTime = animTime * (1 - moveUpTimePecent - disappearTimepesent);

        Transform finalTran;
        if (FindObjectOfType<FinalPosition>() != null && !isUseAni3)
        {
            finalTran = FindObjectOfType<FinalPosition>().transform;
            Debug.Log("//////finalPosition:" + finalTran.name);
            copy.SetParent(finalTran);

            copy.DOMove(finalTran.position, setTime
            ).SetUpdate(true)
            .OnComplete(() => Anim3(copy))
            .SetEase(loopType);
        }
        else
        {
            // Reached with no marker or with isUseAni3 set; the copy fades where it rose to.
            Anim3(copy);
        }
    }
    public void Anim3(Transform copy)
    {
        // A CanvasGroup is added when missing because the fade works on its alpha, which also
        // covers every child graphic of the copy.
        if (copy.GetComponent<CanvasGroup>())
        {
            copy.GetComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent
                ).SetUpdate(true).OnComplete(
                    () =>
                    {
                        Destroy(copy.gameObject);
                    }
                    );
        }
        else
        {
            copy.gameObject.AddComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent
                ).SetUpdate(true).OnComplete(
                    () =>
                    {
                        Destroy(copy.gameObject);
                    }
                    );
        }
    }
}

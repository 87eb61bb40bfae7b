/*
 * Animates a copy of a UI object through three chained tweens: a rise, a flight to the scene's
 * FinalPosition marker when one exists, then a fade after which the copy is destroyed. Each
 * stage's length is a share of animTime, and every tween is set to update independently of time
 * scale, so the animation still plays while the game is paused. The original object is never
 * moved; it only serves as a template.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class FlyingMoney : MonoBehaviour
{
    public Transform targetText;          //需要飞到空中的UI对象
    public float animTime = 2.0f;       //飞行需要的时间
    public float moveUpDistance = 20; //上浮的距离
    /// <summary>
    /// Share of animTime spent rising; with 2 seconds and 0.4 the rise lasts 0.8 seconds.
    /// </summary>
    public float moveUpTimePecent = 0.4f;
    float disappearTimepesent = 0.1f;
    public Ease loopType=Ease.OutExpo;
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
            // Each call makes its own copy, which every later step is handed, so flights may overlap.
            Transform copy = Instantiate(targetText, targetText.position, targetText.rotation);
            copy.gameObject.SetActive(true);
            copy.parent = targetText.parent;
            copy.localScale = Vector3.one;
            copy.DOMoveY(copy.position.y + moveUpDistance, animTime*moveUpTimePecent
                ).SetUpdate(true).OnComplete(() => Anim2(copy));
        }
    }
    public void Anim2(Transform copy)
    {
        // The flight gets the time left after the rise and fade shares: 2 × (1 − 0.4 − 0.1) = 1
        // second with the defaults, so the two shares must total less than 1 for this to stay
        // positive.
        float setTime = animTime * (1 - moveUpTimePecent - disappearTimepesent);

        Transform finalTran;
        if (FindObjectOfType<FinalPosition>() != null )
        {
            finalTran = FindObjectOfType<FinalPosition>().transform;
            copy.SetParent(finalTran);
            copy.DOMove(finalTran.position, setTime
            ).SetUpdate(true)
            .OnComplete(() => Anim3(copy))
            .SetEase(loopType);
        }
        else
        {
            // With no marker in the scene the copy stays where it rose to and goes straight to the
            // fade.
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

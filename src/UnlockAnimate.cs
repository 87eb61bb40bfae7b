/*
 * Plays an elastic pop on two transforms: list[1] first, then list[0] 0.1 s later. Each snaps to
 * half size and eases back over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;
public class UnlockAnimate : MonoBehaviour {
    public Transform[] list;

    Vector3 s1,s2;

	// Use this for initialization
	void Start () {
        // The rest scales are captured once so repeated shakes tween back to them rather than
        // compounding. The list needs at least two entries.
        s1 = list[0].transform.localScale;
        s2= list[1].transform.localScale;
	}
	
	public void shake () {

        Invoke("Play2",0);
        Invoke("Play1", 0.1f);
	}

    void Play1 ()
    {
        list[0].transform.localScale = s1 * 0.5f;
        list[0].DOScale(s1,0.5f).SetEase(DG.Tweening.Ease.OutElastic);
    }
    void Play2()
    {
        list[1].transform.localScale = s2 * 0.5f;
        list[1].DOScale(s2, 0.5f).SetEase(DG.Tweening.Ease.OutElastic);
    }
    
}

/*
 * Cycles a UI image through a sprite array, fading each new sprite in from transparent over half a
 * second and scheduling the next change every changetime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeTips : MonoBehaviour
{
    public string[] strs;
    public int nowIndex;
    public Image tipsImage;
    public Sprite[] tipsSprite;
    public float changetime =2;

    // Use this for initialization
    void Start()
    {
        nowIndex = Random.Range(0, strs.Length);
        Change();
    }
    void Change()
    {
        // The index moves forward before the sprite is shown, so the random start picked in Start
        // is itself skipped; wrapping at the sprite count keeps it in range.
        nowIndex++;

        if (nowIndex >= tipsSprite.Length)
        {
            nowIndex = 0;
        }
        tipsImage.sprite = tipsSprite[nowIndex];
        // Each call schedules the next one by name, so the rotation keeps going with no Update
        // loop.
        Invoke("Change", changetime);
        tipsImage.color = new Color(tipsImage.color.r, tipsImage.color.g, tipsImage.color.b, 0);
        tipsImage.DOFade(1f, .5f);
    }
}

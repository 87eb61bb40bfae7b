/*
 * Shows a black overlay on demand and runs queued actions while it is up. The static PlayBlack
 * reaches this instance through the UITween cached in Start. PlayBlackStart enables the image,
 * shows the tween for the given time, runs the actions at half that time and disables the image at
 * the full time; with the default time of 1 that is 0.5 s and 1 s.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class BlackScreen : MonoBehaviour {
    static UITween blackanim;
    Image blackimage;
    Action playblackevent;
    static List<Action> playblackeventQueue;
    public static void PlayBlack(Action blackevent = null, float time = 1)
    {
        blackanim.GetComponent<BlackScreen>().PlayBlackStart(blackevent, time);
    }
    void PlayBlackStart(Action blackevent = null, float time = 1)
    {
        playblackevent += blackevent;
        blackimage.enabled = true;
        blackanim.showTime = time;   
        blackanim.Show();
        DOVirtual.DelayedCall(time, () =>
        {
            CloseblackAnim();
        });
        DOVirtual.DelayedCall(time*0.5f, () =>
         {
             RunBlackEvent();
         });
    }
    void RunBlackEvent() {
        if (playblackevent != null)
        {
            playblackevent();
            // Empties the delegate so each added action runs only once.
            playblackevent -= playblackevent;
        }
    }
    void CloseblackAnim()
    {
        blackimage.enabled = false;
    }
    void Start()
    {
        blackanim = GetComponent<UITween>();
        blackimage = GetComponent<Image>();
    }
}

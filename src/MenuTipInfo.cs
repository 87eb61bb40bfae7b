/*
 * Shows a text tip and animates it in. The animation uses either the assigned UITween or a tween
 * looked up by tweenName, or both. IsTweening checks the assigned tween first and falls back to
 * the named one.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.UI;

public class MenuTipInfo : MonoBehaviour {
    public Text infoTextMesh;
    public UITween infoTween;

    public string tweenName;
	// Use this for initialization
	void Start () {
        if (infoTween != null)
        {
            // Hides the tween at startup so the tip appears only through ShowTip.
            infoTween.SetHide();
        }
	}


    public void ShowTip(string text) {
        infoTextMesh.text = text;
        if (infoTween!=null)
        {
            infoTween.Show();
        }
        if (!string.IsNullOrEmpty(tweenName))
        {
            UITween.ShowTween(tweenName);
        }
    }

    public bool IsTweening()
    {
        {
            if (infoTween != null)
            {
                return infoTween.isTweening;
            }
            else
            { 
                // Used when no direct tween is assigned. The result then depends on the named
                // tween registry.
                return  UITween.GetIsTweening(tweenName) ;
            }
        }
    }

}

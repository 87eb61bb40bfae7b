/*
 * Drives optional indicators from one progress value: image fill, position, rotation, scale,
 * CanvasGroup alpha and color. Fill snaps the input to a multiple of unit and sets the target.
 * FreshProcess then moves currentProces toward that target in unscaled time, by MoveTowards or
 * Lerp, and pushes it to every assigned indicator. The static Fill overloads skip null input and
 * apply one value to a whole list or array.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class ProcessBar : MonoBehaviour {
    

    [SerializeField] [Range(0,1) ]
    float targetProcess;

    public bool withoutTween;
    public bool useLerp = false;
    [SerializeField]
    float currentProces = -1;
    /// <summary>
    /// Units per second for MoveTowards: the default 100 covers the whole 0 to 1 range in one frame
    /// at 60 fps, so only lower values give a visible tween.
    /// </summary>
    public float tweenMoveSpeed = 100;
    public float unit = 0.001f;

    public Image slotImage;

    public Transform positionIndicator;
    public Vector3 startPosition;
    public Vector3 endPosition;

    public Transform rotationIndicator;
    public Vector3 startEuler;
    public Vector3 endEuler;

    public Transform scaleIndicator;
    public Vector3 startScale;
    public Vector3 endScale;

    public Image colorIndication;
    public Color startColor;
    public Color endColor;

    public CanvasGroup canvasGroupAlphaIndication;
    public Vector2 alphaValues = new Vector2(0,1);
    

    public void Fill( float value) {
		// A unit of zero or less is reset before it is used as a divisor.
		if (unit <=0) {
			unit = 0.001f;
		}

		// Example with unit 0.001: 0.12345 / 0.001 = 123.45, which rounds to 123, so the target
		// becomes 0.123.
		targetProcess = unit * Mathf.RoundToInt(value / unit);

        FreshProcess();
    }

    public void Update() {
        // While tweening, the bar refreshes every frame; with withoutTween set, it refreshes only
        // when the shown value differs from the target.
        if (!withoutTween||currentProces!= targetProcess)
        {
            FreshProcess();
        }
	}

    public void FreshProcess() {
        // Outside play mode, or with withoutTween set, the value jumps to the target, so editor
        // previews show the final state at once.
        if (currentProces<0 || withoutTween || !Application.isPlaying)
        {
            currentProces = targetProcess;
        }
        else {
            if (useLerp) {
			// Lerp covers the fraction tweenMoveSpeed*unscaledDeltaTime of the gap each frame;
			// with the default speed that fraction is at least 1, and Lerp clamps it, so the bar
			// jumps.
			currentProces = Mathf.Lerp(currentProces, targetProcess,tweenMoveSpeed* Time.unscaledDeltaTime);
            }else {
				currentProces = Mathf.MoveTowards(currentProces, targetProcess, tweenMoveSpeed * Time.unscaledDeltaTime);
            }
        }
        ShowProcess(currentProces);

    }
    public void ShowProcess(float value)
    {
        if (slotImage!=null)
        {
            slotImage.fillAmount = value;
        }


        if (positionIndicator!=null)
        {
            // The Lerp calls clamp value to 0..1, so a target outside that range pins each
            // indicator at its start or end.
            positionIndicator.localPosition = Vector3.Lerp(startPosition, endPosition, value);
        }

        if (rotationIndicator!=null)
        {
            rotationIndicator.localEulerAngles = Vector3.Lerp(startEuler, endEuler, value);
        }
        if (scaleIndicator !=null)
        {
            scaleIndicator.localScale = Vector3.Lerp(startScale, endScale, value);
        }


        if (canvasGroupAlphaIndication!=null)
        {
            canvasGroupAlphaIndication.alpha = Mathf.Lerp(alphaValues.x, alphaValues.y, value);
        }
        if (colorIndication!=null) {
            colorIndication.color = Color.Lerp(startColor, endColor, value);
        }

    }

    public static void Fill(ProcessBar item, float value) {
        if(item == null) { return; }
        item.Fill(value);
    }

    public static void Fill(ProcessBar[] list, float value) {
        if (list == null || list.Length == 0) { return; }

        for (int index = 0; index < list.Length; index++)
        {
            Fill(list[index], value);
        }
    }

    public static void Fill(List<ProcessBar> list, float value) {
        if(list == null || list.Count==0) { return; }

        // The list is copied to an array and handled by the array overload.
        Fill(list.ToArray(), value);
    }
}

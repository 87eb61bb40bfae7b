/*
 * Cycles this renderer's material colour through half-intensity red, green and yellow, 0.3 seconds
 * each, looping forever with linear easing.
 */
using DG.Tweening;
using UnityEngine;

public class ColorDoor : MonoBehaviour {

    Material mat;

    private void Start()
    {
        this.mat = base.GetComponent<Renderer>().material;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(this.mat.DOColor((Color.red * 0.5f), 0.3f));
        sequence.Append(this.mat.DOColor((Color.green * 0.5f), 0.3f));
        sequence.Append(this.mat.DOColor((Color.yellow * 0.5f), 0.3f));
        sequence.SetLoops(-1).SetEase(Ease.Linear);
    }
}

/*
 * Sets the mask Image's fill to the given value times offsetMul, so with the default 0.8 an input
 * of 1 fills 80%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Mask))]
public class FillImage : MonoBehaviour {
	public Mask mask;
	public Image maskImage;

	[Range(0, 1)]
	public float targetProcess = 0;

	public float offsetMul = 0.8f;
    /// <summary>
    /// Reset runs when the component is added or reset in the editor, wiring both references from
    /// this object.
    /// </summary>
    void Reset () {
        mask = GetComponent<Mask>();
		maskImage = GetComponent<Image> ();
	}

	public void ChangeValue(float _value) {
		maskImage.fillAmount = _value*offsetMul;
	}


}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cab controls on screen: the buttons and gauges the driven truck wires up and drives.
/// </summary>
public class TruckUi : MonoBehaviour
{
	public static TruckUi single;

	public TwoStateButton worlLightButton;
	public TwoStateButton twoFlashButton;
	public TwoStateButton leftFlashButton;
	public TwoStateButton rightFlashButton;
	public TwoStateButton wiperButton;
	public TwoStateButton carLightButton;
	public Button trumpetButton;
	public Button engineButton;

	// Copies of the buttons shown elsewhere (may be unset).
	public TwoStateButton additionCarLightButton;
	public TwoStateButton additionWiperButton;
	public TwoStateButton additionLeftFlashButton;
	public TwoStateButton additionRightFlashButton;
	public TwoStateButton additionTwoFlashButton;

	public Transform waterArrow;
	public Transform speedArrow;
	public Text speedText;
	public FillImage speedFillImage;

	void Awake()
	{
		single = this;
	}

	void OnDestroy()
	{
		if (single == this)
		{
			single = null;
		}
	}
}

/*
 * Builds the window from the InfoWindow prefab in Resources, places it under the scene's Fwindow
 * when one is found, and fills it in. The chosen button sends its method name to the target by
 * SendMessage, and then the window is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The info window: a message with an OK button and, unless onlyOk, a cancel button. OK sends
/// okMethod to the target, cancel sends cancelMethod; either closes the window.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour {

	public Text titleText;
	public Text messageText;
	public Button okButton;
	public Button cancelButton;

	GameObject target;
	string okMethod;
	string cancelMethod;

	public static void AddInfo(GameObject target, string message, string okMethod, bool onlyOk, string title, string cancelMethod)
	{
		GameObject window = (GameObject)Instantiate(Resources.Load("InfoWindow"));
		Fwindow root = FindObjectOfType<Fwindow>();
		if (root != null)
		{
			// Passing false keeps the prefab's local layout instead of its world position.
			window.transform.SetParent(root.transform, false);
		}

		InfoWindowsCtrl info = window.GetComponent<InfoWindowsCtrl>();
		if (info == null)
		{
			// A component added here has no Text or Button set, so Show leaves the text and
			// buttons untouched.
			info = window.AddComponent<InfoWindowsCtrl>();
		}
		info.Show(target, message, okMethod, onlyOk, title, cancelMethod);
	}

	public static void AddNoAd()
	{
		// With a null target, OK only closes the window.
		AddInfo(null, "No ad is available now, please try again later.", string.Empty, true, string.Empty, string.Empty);
	}

	void Show(GameObject target, string message, string okMethod, bool onlyOk, string title, string cancelMethod)
	{
		this.target = target;
		this.okMethod = okMethod;
		this.cancelMethod = cancelMethod;

		if (messageText != null)
			messageText.text = message;
		if (titleText != null)
		{
			titleText.text = title;
			// An empty or null title hides the title line.
			titleText.gameObject.SetActive(!string.IsNullOrEmpty(title));
		}
		if (okButton != null)
			okButton.onClick.AddListener(OnOk);
		if (cancelButton != null)
		{
			cancelButton.onClick.AddListener(OnCancel);
			cancelButton.gameObject.SetActive(!onlyOk);
		}
	}

	public void OnOk()
	{
		Close(okMethod);
	}

	public void OnCancel()
	{
		Close(cancelMethod);
	}

	void Close(string method)
	{
		if (target != null && !string.IsNullOrEmpty(method))
		{
			// DontRequireReceiver lets a target that lacks the method pass without an error.
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
}

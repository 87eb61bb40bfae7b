/*
 * Shows parking progress as an image fill amount, together with an icon chosen by ParkType. Icons
 * are found by matching each image's object name to the enum name. Hide and Show scale the root to
 * zero or one, and SetBar shows a hidden bar again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Control parking game play GUI .
/// </summary>
public class ParkInfo : MonoBehaviour {
	/// <summary>
	/// Each icon image's GameObject name must equal one of these names, such as "GasInfo", for
	/// GetTypeIndex to find it.
	/// </summary>
	public enum ParkType
	{
		ParkingInfo = 0,
		CollectionTrash = 1,
		ClearTrash = 2,
		ConnectInfo = 3,
		DisconnectInfo=4,
		EatInfo=5,
		PackageInfo=6,
		GasInfo=7,
		RestInfo=8,
		PoliceInfo=9,
		HospitalInfo=10,
	}


	public ParkType targetParkType;
	public RectTransform root;
	public Image processImage;
	public Image[] parkTypeImages; 
	public bool inShowState = true;
	// Use this for initialization
	void Start () {
		SetType ();
	}
	public void SetBar(float t)
	{
		// t is expected in the 0 to 1 range of Image.fillAmount.
		processImage.fillAmount = t;
		if (inShowState == false) {
			
			Show ();
		}
	}
	public void Hide()
	{
		inShowState = false;
		root.localScale = Vector3.zero;
	}
	public void Show()
	{
		inShowState = true;
		root.localScale = Vector3.one;
	}
	[ContextMenu("SetType")]
	public void SetType()
	{
		SetType (targetParkType);
	}
	public void SetType(ParkType parkType)
	{
		targetParkType = parkType;
		int targetIndex = GetTypeIndex (parkType);
		// An unfound type falls back to ParkingInfo. If that is also missing, the index stays -1
		// and every icon ends up hidden.
		if(targetIndex == -1){

			targetParkType = ParkType.ParkingInfo;
			Debug.LogError ("Didn't find target Parktype info "+parkType.ToString()+" -- Set to Default type :" + targetParkType.ToString());
			targetIndex = GetTypeIndex(targetParkType);
		}
		for(int i = 0 ; i < parkTypeImages.Length ;++i){
			parkTypeImages[i].gameObject.SetActive(false);
		}
		

		if(targetIndex >= 0 && targetIndex < parkTypeImages.Length && parkTypeImages[targetIndex]!=null){
			parkTypeImages[targetIndex].gameObject.SetActive(true);
		}
	}
	public int GetTypeIndex(ParkType targetType)
	{
		// Returns the first image whose name matches, skipping null entries, or -1 if none match.
		int returnIndex = -1;
		for(int i = 0 ; i < parkTypeImages.Length ;++i){
			if(parkTypeImages[i]!=null && parkTypeImages[i].name.Equals(targetType.ToString()))
			{
				returnIndex = i;
				break;
			}
		}
		return returnIndex ;
	}
}

using UnityEngine;

/// <summary>
/// A paged view: nowPage is the page shown, out of maxPage pages.
/// </summary>
public class PageSelect : MonoBehaviour {

	public int nowPage;
	public int maxPage;
}

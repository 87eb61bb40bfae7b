/*
 * Draws one dot image per page of a PageSelect and highlights the dot for the current page. Start
 * clears the list and defers Creat by 0.1 seconds; Creat builds the dots as children and lays them
 * out. Update then swaps sprites every frame, so only selector.nowPage shows choosePoint, and it
 * re-lays out positions when freashPositionInRuntime is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour {
	public Sprite choosePoint;
	public Sprite noChoosePoint;
	public List<Image> points = new List<Image>();
	public float xDistance = 10;
	public float yDistance;
	public Vector2 positionOffset;
	public PageSelect selector;
	public bool freashPositionInRuntime;

	void Start () {
		points.Clear();
		// Creat runs after a 0.1 second delay, so selector.maxPage is read at that point rather
		// than during Start.
		Invoke("Creat",0.1f);
	}
	public void Creat()
	{
		for(int j = 0 ;j < points.Count ; j++)
		{
			if(points[j]!=null)
				Destroy(points[j].gameObject);
		}
		for (int i = 0; i < selector.maxPage; i++) {
			GameObject pointObject = new GameObject();
			Image img = pointObject.AddComponent<Image>();
			// The size starts at zero; SetNativeSize in FreashPoint later sizes each dot to its
			// sprite.
			img.rectTransform.sizeDelta = Vector2.zero;
			pointObject.name = "point" + i;
			pointObject.transform.SetParent(this.transform);
			pointObject.transform.localScale = Vector3.one;

			points.Add(pointObject.GetComponent<Image>());
		}
		FreashPosition ();
	}
	void FreashPosition()
	{
		for (int i = 0; i < points.Count; i++) {
			// Dot i sits at (xDistance*i, yDistance*i) + positionOffset. With xDistance 10 and no
			// offset, dot 3 lands at (30, 0).
			points [i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (xDistance * i, yDistance * i) + positionOffset;
		}
	}
	void FreashPoint()
	{
		if (points.Count != 0) {
			for (int i = 0; i < points.Count; i++) {
				points [i].sprite = noChoosePoint;
				points [i].SetNativeSize ();
			}
			// Before Creat runs, points is empty and the Count check skips this. After that,
			// nowPage must be below the number of dots.
			points [selector.nowPage].sprite = choosePoint;
			points[selector.nowPage].SetNativeSize();
		}
	}
	// Update is called once per frame
	void Update () {
		if(freashPositionInRuntime)
		{
			FreashPosition ();
		}
		FreashPoint ();
	}
}

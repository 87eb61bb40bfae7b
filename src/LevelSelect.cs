using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level selection panel: one button (with a LevelIcon) per level, in level order.
/// </summary>
public class LevelSelect : MonoBehaviour {

	public List<GameObject> levelButtons = new List<GameObject>();
}

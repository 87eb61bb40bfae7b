/// <summary>
/// One named value of an EasyPrefab instance, kept as text.
/// </summary>
[System.Serializable]
public class EasyPrefabsStringData
{
	public string Name;
	public string value;
}

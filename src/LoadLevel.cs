using UnityEngine;

public class LoadLevel : MonoBehaviour {
    public string _sceneName;
    // Use this for initialization
    void Start () {
        // Additive load keeps the current scene loaded.
        Application.LoadLevelAdditive(_sceneName);

    }
}

/*
 * Marks a scene root. In Awake it registers itself as MultiSceneManage's current scene, creating
 * that manager if needed; in Start it persists across scene loads when dontDestoy is set.
 */
using UnityEngine;
/// <summary>
/// 场景的一个部件，用于程序判断场景是否有加载，需要搭载在每个场景的根节点上
/// </summary>
public class SceneItem : MonoBehaviour 
{
    public TrafficNavigation trafficNavitaion;
    public bool dontDestoy = true;
    public string sceneName = "scene1";

	void Awake (){
        MultiSceneManage.GetSingle().nowScene = this;
    }

    // Use this for initialization
	void Start () 
    {
        if (dontDestoy)
        {
            DontDestroyOnLoad(gameObject);
        }
	}
}

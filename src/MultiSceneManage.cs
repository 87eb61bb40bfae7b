/*
 * Tracks one additively loaded scene, identified by the SceneItem on its root, and swaps it for
 * another by destroying the current root and loading the new scene additively. A lazily created
 * singleton that persists across loads holds the cached SceneItem, which each SceneItem registers
 * in its Awake. The static nowSceneName records the name most recently requested, not the name of
 * a finished load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiSceneManage : MonoBehaviour {

    static MultiSceneManage single;

    public static string nowSceneName = "scene1";

    SceneItem now_Scene;
    /// <summary>
    /// Returns the cached SceneItem and searches the scene only when the cache is empty or its
    /// object has been destroyed, since Unity's null check is true for destroyed objects.
    /// </summary>
    public SceneItem nowScene
    {
        get
        {
            if (now_Scene == null)
            {
                now_Scene = FindObjectOfType<SceneItem>();
            }
            return now_Scene;
        }
        set
        {
            now_Scene = value;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="_sceneName">场景名</param>
    /// <returns></returns>
    public AsyncOperation LoadScene(string _sceneName = "scene1")
    {
        // Stays null when the requested scene matches the current one, so callers must handle a
        // null operation.
        AsyncOperation operation = null;
        //有场景在运行
        if (nowScene != null)
        {
            //需要加载的场景和当前运行的场景不一样
            if (now_Scene.sceneName != _sceneName)
            {
                // Destroy takes effect at the end of the frame, and the new scene's SceneItem
                // replaces the cache from its Awake when it arrives.
                Destroy(now_Scene.gameObject);
                operation = LoadOneScene(_sceneName);
            }
            //场景一样什么都不做
            else
            {
                
            }
        }
        //没有场景运行
        else
        {
            operation = LoadOneScene(_sceneName);
        }
        return operation;
    }

    /// <summary>
    /// 不异步的加载场景
    /// </summary>
    /// <param name="_sceneName"></param>
    public void LoadSceneWithoutAsync(string _sceneName = "scene1")
    {
        //有场景在运行
        if (nowScene != null)
        {
            //需要加载的场景和当前运行的场景不一样
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                LoadOneSceneWithoutAsync(_sceneName);
                
            }
            //场景一样什么都不做
            else
            {
                
            }
        }
        //没有场景运行
        else
        {
            LoadOneSceneWithoutAsync(_sceneName);
        }
    }
    /// <summary>
    /// 检测场景的同时销毁场景
    /// </summary>
    /// <param name="_sceneName"></param>
    /// <returns></returns>
    public bool CheckDestroyScene(string _sceneName = "scene1")
    {
        // Assigns the found SceneItem to the cache and tests it through Unity's object-to-bool
        // conversion, so no item means false. It returns true only when a root with a different
        // name was destroyed.
        if (now_Scene = FindObjectOfType<SceneItem>())
        {
            //需要加载的场景和当前运行的场景不一样
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                return true;
            }
            return false;
        }
        return false;
    }

    private AsyncOperation LoadOneScene(string _sceneName = "scene1")
    {
        nowSceneName = _sceneName;
        // Adds the scene on top of the loaded ones instead of replacing them, which is why the
        // callers destroy the old root first.
        return Application.LoadLevelAdditiveAsync(_sceneName);
    }

    private void LoadOneSceneWithoutAsync(string _sceneName = "scene1")
    {
        nowSceneName = _sceneName;
        Application.LoadLevelAdditive(_sceneName);
    }

    /// <summary>
    /// 获取场景管理器
    /// </summary>
    /// <returns></returns>
    public static MultiSceneManage GetSingle()
    {
        // The created object is kept across scene loads, so the cached reference survives scene
        // changes; it is created on first request.
        if (single == null)
        {
            GameObject managerObj = new GameObject();
            managerObj.name = "MultiSceneManage";
            DontDestroyOnLoad(managerObj);
            single = managerObj.AddComponent<MultiSceneManage>();
            return single;
        }
        else
        {
            return single;
        }
    }
    /// <summary>
    /// 等待一次物理帧后收集目标的子物体
    /// </summary>
    /// <param name="_target"></param>
    /// <returns></returns>
    public IEnumerator DestroyObj(Transform _target)
    {
        // Waits for the next fixed update before collecting the target's direct children into a
        // local list.
        List<GameObject> childen = new List<GameObject>();

        yield return new WaitForFixedUpdate();

        for (int i = 0; _target.childCount > i; i++)
        {
            childen.Add(_target.GetChild(i).gameObject);
        }
    }
}

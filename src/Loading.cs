/*
 * Shows a loading screen for the scene whose name LoadScene stores in the static loadName. In
 * async mode, Start begins the load after 1 second and Update reads its progress. Otherwise
 * keepTime counts down and the scene changes through FadeEffect. Either way, a 0..1 value slides
 * the car image between two positions.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
    public static string loadName;
    public bool isAsync = true;
    AsyncOperation async;
    private int progress = 0;

    
	public float value;
    public float keepTime=0;
    //等待LOading加载跳转到下一个场景
    void Start() {
        // Resets the game time scale on entering the loading scene.
        TimeManager.scale = 1;
        // totleTime keeps the starting keepTime as the denominator of the timed progress.
        totleTime = keepTime;
        if (isAsync)
        {
            Invoke("StartLoadScene", 1);
        }
    }

    bool isStart = false;
    void StartLoadScene()
    {
        isStart = true;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene() {
        //加载下一个场景
        async = Application.LoadLevelAsync(Loading.loadName);
        yield return async;//等待加载完成
    }
    float totleTime;
    public GameObject[] tips;
    public RectTransform carTrasnform;
	public Vector3 carStartPosition;
	public Vector3 carEndPosition;

    void OnGUI() { 
        
    }
    void Update()
    {
        if (isAsync)
        {
            if (isStart)
            {
                // async is only read after isStart, because the operation exists only once
                // StartLoadScene has run.
                progress = (int)(async.progress * 100);
                value = async.progress;
            }
        }
        else
        {
            if (keepTime<=0)
            {
                FadeEffect.DoChangeScene(loadName, 0.5f, 0.2f);
            }
            else
            {
                keepTime -= Time.deltaTime;
                // For example, keepTime starting at 2 with 1.5 left gives 1 - 1.5/2 = 0.25. A
                // keepTime starting at 0 goes straight to the scene change, so no division
                // happens.
                value = 1-keepTime/totleTime;
            }
           
            
        }

        FreshPosition(value);
    }

    //设置车子的位移位置
    public void FreshPosition(float percentValue) {
        // Clamping keeps the car between its start and end positions even if value goes out of
        // range.
        percentValue = Mathf.Clamp01(percentValue);
        carTrasnform.localPosition = Vector3.Lerp(carStartPosition , carEndPosition , percentValue); 
    }

    /// <summary>
    /// Only records the target and opens the loading scene. The loading scene's own Start/Update
    /// performs the actual load.
    /// </summary>
    public static void LoadScene(string sceneName,string loadingScene = "Loading"){
        loadName = sceneName;
        ChangeScene.StartChange(loadingScene, 2f);
    }

    public static void LoadGameLevel() {
        LoadScene("ingame","Loading");
    }
}

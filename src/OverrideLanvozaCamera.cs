/*
 * Replaces settings on the scene's SmoothFollow camera with stored SmoothFollowData entries,
 * either automatically on enable or start, or on request. Each entry in changeDatas is applied
 * with its own singleTarget. With useSelfToSingle, this transform is first given to camera list
 * entries that have no target. Two context-menu commands capture the camera's current data and
 * append it to changeDatas.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 此处的主要用于对已创建好的摄像机数据进行对应的替换
/// 由于目前摄像机的数据是写入prefab中的，使用监视面板基本不可能对这部分需求进行重新的数据定义
/// 此处通过二次替换数据来看能否完成效果
/// </summary>
public class OverrideLanvozaCamera : MonoBehaviour
{
    private SmoothFollow nowCamera;
    /// <summary>
    /// 缓存的摄像机数据，用于覆盖掉当前的摄像机数据
    /// </summary>
    public List<SmoothFollowData> changeDatas;
    /// <summary>
    /// 需要进行对应的数据替换的摄像机的名字
    /// </summary>
    public string cameraName;
    /// <summary>
    /// 替换摄像机的时候需要替换摄像机的目标
    /// </summary>
    public Transform cameraTarget;
    /// <summary>
    /// 摄像机的数据
    /// </summary>
    public SmoothFollowData cameraData;
    /// <summary>
    /// 是否自动替换这个摄像机中摄像机的数据
    /// </summary>
    public bool isAuto = true;
    public bool isAwalysEnable = false;
    public bool useSelfToSingle = false;

    private void OnEnable()
    {
        // With isAwalysEnable the override repeats on every enable; otherwise Start applies it
        // once.
        if (isAuto && isAwalysEnable)
        {
            OverrideTargetDatas();
        }
    }

    void Start ()
    {
        if (isAuto && !isAwalysEnable)
        {
            OverrideTargetDatas();
        }
    }

    /// <summary>
    /// 替换摄像机的数据
    /// </summary>
    public void OverrideTargetDatas()
    {
        // The camera is found once and cached, so a SmoothFollow must exist in the scene on the
        // first call.
        if (nowCamera == null)
        {
            nowCamera = GameObject.FindObjectOfType<SmoothFollow>();
        }

        if (useSelfToSingle)
        { 
            for (int i = 0; i < nowCamera.cameraList.Count;i++ )
            {
                if (nowCamera.cameraList[i].singleTarget == null)
                {
                    nowCamera.cameraList[i].singleTarget = transform;
                }
            }
        }

        for (int i = 0; i < changeDatas.Count;i++ )
        {
            nowCamera.OverrideCamera(changeDatas[i],changeDatas[i].singleTarget);
        }
    }

    /// <summary>
    /// Applies the single cameraData and cameraTarget to a camera passed by the caller instead of
    /// the cached one.
    /// </summary>
    public void OverrideTargetData(SmoothFollow nowCamera)
    {
        nowCamera.OverrideCamera(cameraData, cameraTarget);
    }

    [ContextMenu("获取当前的摄像机信息")]
    public void ReadNowCameraData()
    {
        SmoothFollow camera = GameObject.FindObjectOfType<SmoothFollow>();
        cameraName = camera.nowFollowData.name;
        cameraData = camera.nowFollowData.Copy();
    }

    [ContextMenu("添加数值")]
    public void AddToChangdeData()
    {
        // Appends cameraData as it stands, so capture it with ReadNowCameraData first; adding it
        // twice appends it twice.
        changeDatas.Add(cameraData);
    }

}

/*
 * Editor tool that records placement points and spawns prefabs at them, keyed by currentType.
 * RecoverPos copies the local poses of the CurrentRecoverPos transforms into
 * autoGenerate[currentType]. CreatePos instantiates createObjectes[currentType] as children at the
 * points whose SelectPos flag is set, and ClearPos destroys what CreatePos made. currentType must
 * index both autoGenerate and createObjectes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[Serializable]
public class AutoCreatePosition
{
    public GameObject createObject;
    /// <summary>
    /// 创建物体位置信息
    /// </summary>
    public List<Vector3> positionInfo = new List<Vector3>();
    public List<Quaternion> rotationInfo = new List<Quaternion>();
    /// <summary>
    /// 创建物体记录
    /// </summary>
    public List<GameObject> CreatePosition = new List<GameObject>();
}

[Serializable]
public class CreateCarParkPosition : MonoBehaviour
{
    public int currentType;
    /// <summary>
    ///随机产生 
    /// </summary>
    public bool isRandom;
    public List<GameObject> createObjectes = new List<GameObject>();
    public List<AutoCreatePosition> autoGenerate = new List<AutoCreatePosition>();
    public List<Transform> CurrentRecoverPos = new List<Transform>();
    public List<bool> SelectPos = new List<bool>();

    public CreateCarParkPosition() { }
    [ContextMenu("记录点")]
    public void RecoverPos()
    {

        AutoCreatePosition current = autoGenerate[currentType];
        for (int i = 0; i < CurrentRecoverPos.Count; i++)
        {
            // The lists grow to match CurrentRecoverPos; extra entries from a longer earlier
            // recording are kept.
            if (i >= current.positionInfo.Count)
            {
                current.positionInfo.Add(Vector3.zero);
            }
            if (i >= current.rotationInfo.Count)
            {
                current.rotationInfo.Add(Quaternion.identity);
            }
            current.positionInfo[i] = CurrentRecoverPos[i].localPosition;
            current.rotationInfo[i] = CurrentRecoverPos[i].localRotation;
        }
    }

    [ContextMenu("创建物体")]
    public void CreatePos()
    {
        AutoCreatePosition current = autoGenerate[currentType];
        if (current.positionInfo.Count == 0)
        {
            Debug.LogError("请先记录点!");
            return;
        }
        // Index i in SelectPos picks recorded point i; for example, flags [true, false, true]
        // spawn at points 0 and 2.
        for (int i = 0; i < SelectPos.Count; i++)
        {
            if (SelectPos[i])
            {
                GameObject creat = GameObject.Instantiate(createObjectes[currentType]);
                creat.transform.SetParent(this.transform);

                creat.transform.localPosition = current.positionInfo[i];
                creat.transform.localRotation = current.rotationInfo[i];
                current.CreatePosition.Add(creat);
            }
        }

    }

    [ContextMenu("清空")]
    public void ClearPos()
    {
        AutoCreatePosition current = autoGenerate[currentType];
        // DestroyImmediate lets these context-menu actions remove objects in edit mode too.
        while (current.CreatePosition.Count > 0)
        {
            GameObject created = current.CreatePosition[0];
            current.CreatePosition.Remove(current.CreatePosition[0]);
            DestroyImmediate(created);
        }
    }
}

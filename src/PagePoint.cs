/*
 * Draws a row of page-indicator dots, one per car in Garage.single.cars, and marks the current
 * car's dot each frame. Start sets the count and schedules Creat a tenth of a second later, which
 * rebuilds the dot Images as children and positions them. Update then reads Garage.single.nowCar
 * and picks each dot's sprite from its car's unlock state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint : MonoBehaviour
{

    /// <summary>
    /// 数量较少的时候使用sprite进行动态生成的情况比较合适
    /// </summary>
    public List<Image> points = new List<Image>();
    public float xDistance = 10f;
    public float yDistance = 0f;
    public Vector2 positionOffset = Vector2.zero;
    /// <summary>
    /// 点的最大个数
    /// </summary>
    public int maxNum = 5;
    /// <summary>
    /// 选中状态下的点
    /// </summary>
    public Sprite choosePoint;
    public Sprite chooselockCarPoint;
    /// <summary>
    /// 未选中状态下的点，但是这辆车已经解锁可用
    /// </summary>
    public Sprite noChoosePoint;
    /// <summary>
    /// 未选中状态下的点，但是这辆车还没有解锁可用
    /// </summary>
    public Sprite noChoosePoint2;

    private int nowIndex;

    /// <summary>
    /// 是否在运行时刷新点的位置
    /// </summary>
    public bool freashPositionInRuntime = false;
    public Color color;

    // Use this for initialization
    void Start()
    {
        points.Clear();

        // The count follows the car list, so FreashPoint can use the same index for points and
        // cars.
        maxNum = Garage.single.cars.Count;


        // Creation is delayed; until it runs, points is empty and FreashPoint does nothing.
        Invoke("Creat", 0.1f);

    }

    /// <summary>
    /// 创建并初始化点的位置
    /// </summary>
    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                // In play mode the deferred Destroy is used; editor calls outside play mode need
                // DestroyImmediate.
                if (Application.isPlaying)
                {
                    Destroy(points[i].gameObject);
                }
                else
                {
                    DestroyImmediate(points[i].gameObject);
                }
            }
        }
        points.Clear();
        for (int i = 0; i < maxNum; i++)
        {
            GameObject pointObject = new GameObject();
            // Size starts at zero; FreashPoint later sets it from the sprite with SetNativeSize.
            pointObject.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            pointObject.name = "point" + i.ToString();
            pointObject.transform.SetParent(this.transform);
            pointObject.transform.localScale = Vector3.one;
            points.Add(pointObject.GetComponent<Image>());
            pointObject.GetComponent<Image>().color = color;

        }
        FreashPosition();

    }

    public void FreashPosition()
    {
        // Points must hold at least one Image. Dot i sits at the offset plus i times the spacing:
        // xDistance 10, yDistance 0 and a zero offset put dot 2 at (20, 0).
        points[0].GetComponent<RectTransform>().anchoredPosition = positionOffset;
        for (int i = 1; i < points.Count; i++)
        {
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }

    public void FreashPoint()
    {
        if (points.Count != 0)
        {
            // Every dot first gets an unselected sprite by unlock state (in edit mode always the
            // unlocked one). The current dot is then overwritten with the selected sprite for a
            // locked or unlocked car.
            for (int i = 0; i < points.Count; i++)
            {
                if (Application.isPlaying)
                {
                    if (Garage.single.cars[i].isunlcok)
                    {
                        points[i].sprite = noChoosePoint;
                    }
                    else
                    {
                        points[i].sprite = noChoosePoint2;
                    }

                }
                else
                {
                    points[i].sprite = noChoosePoint;
                }
                points[i].SetNativeSize();
            }

            if (Garage.single.cars[nowIndex].isunlcok)
            {
                points[nowIndex].sprite = choosePoint;
            }
            else
            {
                points[nowIndex].sprite = chooselockCarPoint;
            }
            points[nowIndex].SetNativeSize();
        }
    }
    void Update()
    {
        if (freashPositionInRuntime)
        {
            FreashPosition();
        }
        FreshPointIdex();
        FreashPoint();
    }

    public void FreshPointIdex()
    {
        nowIndex = Garage.single.nowCar;
    }
    /// <summary>
    /// 随机一个点为亮点
    /// </summary>
    public void RandomIndex()
    {
        // Picks an index from 0 to maxNum minus 1, since the int overload of Random.Range excludes
        // the upper bound; Update replaces it with the current car on the next frame.
        nowIndex = UnityEngine.Random.Range(0, maxNum);
        FreashPoint();
    }
}

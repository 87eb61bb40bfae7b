/*
 * Groups image toggles by TypeName so that choosing one name shows the active sprite on matching
 * entries and the inactive sprite on the rest. Instances register in Awake into a static
 * dictionary, before any Start runs, and ChangeImageState walks the group calling SetImage on each
 * one. An optional UITween is shown or hidden along with the sprite swap.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class ChangeImage : MonoBehaviour
{
    public string TypeName;
    public Image _image;
    public string ImageName;
    public Sprite ActivateImage;
    public Sprite NoActivateImage;
    /// <summary>
    /// 按鈕
    /// </summary>
    Button button;
   /// <summary>
   /// Current state; SetImage compares against it to skip redundant updates.
   /// </summary>
   public bool isActivate = false;
    /// <summary>
    /// UI动画效果如果UI上不存在UiAnimation则不执行
    /// </summary>
    UITween UiAnimation;

    public UnityEvent ClickEvent;
    /// <summary>
    /// 切换图片模块
    /// </summary>
    #region 静态模块
    static Dictionary<string, List<ChangeImage>> allChangeImage = new Dictionary<string, List<ChangeImage>>();

    /// <summary>
    /// Registration is static; an instance leaves its group list when it is destroyed.
    /// </summary>
    public static void AddChangeImage(string typename, ChangeImage changeImage)
    {
        if (!allChangeImage.ContainsKey(typename))
            allChangeImage.Add(typename, new List<ChangeImage>());
        allChangeImage[typename].Add(changeImage);
    }

    /// <summary>
    /// An unknown group logs an error and changes nothing. Every entry whose ImageName equals
    /// showName is activated, so entries sharing a name turn on together.
    /// </summary>
    public static void ChangeImageState(string typename, string showName)
    {
        if (!allChangeImage.ContainsKey(typename))
        {
            Debug.LogError("不存在该类型--->" + typename);
            return;
        }
        List<ChangeImage> all = allChangeImage[typename];
        for (int i = 0; i < all.Count; i++)
        {
            if (showName == all[i].ImageName)
            {
                all[i].SetImage(true);
            }
            else
            {
                all[i].SetImage(false);
            }
        }
    }
    #endregion
    void Awake()
    {
        if (TypeName != string.Empty)
            AddToGroupChangeImage();
    }
    void Start()
    {

        // Replaces any Inspector-assigned _image with the Image on this object, adding one if it
        // is absent.
        _image = GetComponent<Image>();
        if (!_image)
            _image = gameObject.AddComponent<Image>();
        button = GetComponent<Button>();
        if (!button)
            gameObject.AddComponent<Button>();
        if (!UiAnimation)
            UiAnimation = GetComponent<UITween>();
    }

    /// <summary>
    /// Leaves the group so ChangeImageState never reaches a destroyed instance.
    /// </summary>
    void OnDestroy()
    {
        if (TypeName != string.Empty)
            allChangeImage[TypeName].Remove(this);
    }

    public void AddToGroupChangeImage()
    {
        AddChangeImage(TypeName, this);
    }
    public  void SetImage(bool activate)
    {
        // Returns early when the state is unchanged, so repeated calls don't replay the tween.
        if (activate == isActivate)
            return;
        if (activate==false)
        {
            isActivate = false;
            if (_image)
                _image.sprite = NoActivateImage;
            if (UiAnimation)
                UiAnimation.Hide(); 
        }
        else
        {
            isActivate = true;
            if (_image)
                _image.sprite = ActivateImage;
            if (UiAnimation)
                UiAnimation.Show();
        }

        isActivate = activate;
    }
}

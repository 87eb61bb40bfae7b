/*
 * Shows a guide marker at a given position and waits for a press on a target button. The press
 * runs clickAction and removes the whole guide; when the guide is not forced, a second button can
 * also dismiss it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipShow : MonoBehaviour 
{
    public Button targetButton;
    public Button destroyButton;
    public UnityEngine.Events.UnityAction clickAction;
    public Image guideRootL;
    Vector3 _position;
    public Image imgTestTarget;
    public bool isForceGuide = true;
    void Awake()
    {
        targetButton.onClick.AddListener(TargetButtonClicked);
        if(!isForceGuide)
        {
            destroyButton.onClick.AddListener(DestroyButtonClicked);
        }
        // Hidden until SetPosition supplies a position.
        guideRootL.gameObject.SetActive(false);
    }

	void Update ()
    {
        // Reapplied each frame so the marker stays at the last set position.
        guideRootL.transform.position = _position;
	}

    public void SetPosition(Vector3 position, bool isMin = false)
    {
        guideRootL.gameObject.SetActive(true);
        _position = position;
        guideRootL.transform.position = position;
    }

    [ContextMenu("localPosition")]
    public void Testpositon()
    {
        SetPosition(imgTestTarget.transform.position);
        
    }
	
    public void TargetButtonClicked()
    {
        // With no clickAction the press does nothing and the guide stays.
        if(clickAction != null)
        {
            clickAction();
            Destroy(gameObject);
        }
    }

    public void DestroyButtonClicked()
    {
        Destroy(gameObject);
    }
}

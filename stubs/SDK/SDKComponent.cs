// Stand-in for the studio's ads and billing SDK: the components that receive its callbacks.
using UnityEngine;
using UnityEngine.UI;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() => Debug.Log(name + " purchase succeeded");

    public virtual void OnRewardAdCompleted() => Debug.Log(name + " reward ad completed");
}

public class RewardWatchAdButton : SDKComponent
{
    public delegate void FinishWatchAdAction();
    public delegate void AvailableActionButton(RewardWatchAdButton button);

    [System.NonSerialized] public FinishWatchAdAction finishWatchAdAction;
    [System.NonSerialized] public AvailableActionButton availableActionButton;

    void Awake()
    {
        var button = GetComponent<Button>();
        if (button != null) button.onClick.AddListener(OnClick);
    }

    // A click starts the ad through the game's handler when it set one, else directly.
    public void OnClick()
    {
        if (availableActionButton != null) availableActionButton(this);
        else SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        base.OnRewardAdCompleted();
        finishWatchAdAction?.Invoke();
    }
}

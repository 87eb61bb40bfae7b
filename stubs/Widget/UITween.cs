// Stand-in for the eeGames widget framework: UI show/hide tweens registered by name, timed on the frame loop.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace eeGames.Widget
{
    // Shown means active and in place; hidden means at the start position and, once a hide has
    // played, inactive. UI tweens run on unscaled time, so they play while the game is paused.
    public class UITween : MonoBehaviour
    {
        static readonly Dictionary<string, UITween> registry = new Dictionary<string, UITween>();

        static UITween() { Stubs.Engine.Resetting += registry.Clear; }

        public float showTime = 0.5f;
        public float hideTime = 0.5f;
        public float showDelayTime;
        public float hideDelayTime;
        public bool isShown = true;

        float remaining;
        public bool isTweening { get; private set; }

        void Awake() => registry[name] = this;

        void OnEnable() => registry[name] = this;

        void OnDestroy()
        {
            if (registry.TryGetValue(name, out var t) && t == this) registry.Remove(name);
        }

        static UITween Find(string key)
        {
            if (key != null && registry.TryGetValue(key, out var t) && t != null) return t;
            Debug.LogWarning("UITween not found: " + key);
            return null;
        }

        // Without `replay` a tween already in (or heading to) that state is left alone.
        public static void ShowTween(string key, bool replay = false)
        {
            var t = Find(key);
            if (t != null && (replay || !t.isShown)) t.Show();
        }

        public static void HideTween(string key, bool replay = false)
        {
            var t = Find(key);
            if (t != null && (replay || t.isShown)) t.Hide();
        }

        public static void SetTweenShow(string key) => Find(key)?.SetShow();

        public static void SetTweenHide(string key) => Find(key)?.SetHide();

        public static void SetTweenTarget(string key) => Find(key)?.SetTarget();

        public static bool GetIsTweening(string key) =>
            key != null && registry.TryGetValue(key, out var t) && t != null && t.isTweening;

        public void Show()
        {
            gameObject.SetActive(true);
            isShown = true;
            Begin(showDelayTime + showTime);
        }

        public void Hide()
        {
            isShown = false;
            Begin(hideDelayTime + hideTime);
        }

        // Snaps to where a show starts: hidden, still active, ready to play in.
        public void SetShow()
        {
            isTweening = false;
            isShown = false;
        }

        public void SetHide()
        {
            isTweening = false;
            isShown = false;
            gameObject.SetActive(false);
        }

        // Snaps to where a show ends: shown in place.
        public void SetTarget()
        {
            isTweening = false;
            isShown = true;
            gameObject.SetActive(true);
        }

        void Begin(float duration)
        {
            remaining = duration;
            isTweening = true;
            if (duration <= 0f || !gameObject.activeInHierarchy) Finish();
        }

        void Finish()
        {
            isTweening = false;
            if (!isShown) gameObject.SetActive(false);
        }

        void Update()
        {
            if (!isTweening) return;
            remaining -= Time.unscaledDeltaTime;
            if (remaining <= 0f) Finish();
        }
    }

    // A UI animation clip; `loop` is its loop setting (0 = none). PlayOnce plays one cycle either way.
    public class UiAnimation : MonoBehaviour
    {
        public int loop;
        public float duration = 0.5f;
        public bool isPlaying;

        float remaining;
        bool unscaled;
        UnityAction onEnd;

        public void PlayOnce(UnityAction onComplete, bool ignoreTimeScale)
        {
            onEnd = onComplete;
            unscaled = ignoreTimeScale;
            remaining = duration;
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            remaining -= unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (remaining > 0f) return;
            isPlaying = false;
            var done = onEnd;
            onEnd = null;
            done?.Invoke();
        }
    }
}

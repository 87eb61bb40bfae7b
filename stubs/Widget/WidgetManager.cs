// Stand-in for the eeGames widget framework: widgets pushed from Resources onto a stack and popped off it.
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { DailyPanel, DailySpinPanel, FirstPurchasePanel, ModeselectPanel, ShopPanle, RemoveAdTipPanel }

    // A component singleton found in the scene or created on first access, kept across scene loads.
    public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T current;

        public static T Instance
        {
            get
            {
                if (current == null)
                {
                    current = FindObjectOfType<T>();
                    if (current == null) current = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(current.gameObject);
                }
                return current;
            }
        }
    }

    public class WidgetManager : wSingleton<WidgetManager>
    {
        readonly List<GameObject> stack = new List<GameObject>();

        // The open widgets, bottom first (widgets destroyed elsewhere, e.g. by a scene load, drop out).
        List<GameObject> Stack
        {
            get
            {
                stack.RemoveAll(w => w == null);
                return stack;
            }
        }

        public int nowStackSize => Stack.Count;

        public GameObject Top => Stack.Count > 0 ? stack[stack.Count - 1] : null;

        // The flags are the framework's display options (animation, hiding the widget below); they
        // change nothing on screen here.
        public GameObject Push(WidgetName widgetName, bool hideOld, bool animate, bool c = false, bool d = false, object data = null)
        {
            var prefab = Resources.Load(widgetName.ToString()) as GameObject;
            var widget = (GameObject)Instantiate(prefab);
            Stack.Add(widget);
            Debug.Log("Widget push " + widgetName);
            return widget;
        }

        public void Pop(bool animate)
        {
            var top = Top;
            if (top == null) return;
            stack.Remove(top);
            Debug.Log("Widget pop " + top.name);
            Destroy(top);
        }

        internal static void Release(GameObject widget)
        {
            if (current != null) current.stack.Remove(widget);
        }
    }

    public class Widget : MonoBehaviour
    {
        protected virtual void Awake() { }

        // Takes the widget off the manager's stack and destroys it.
        public void DestroyWidget()
        {
            WidgetManager.Release(gameObject);
            if (gameObject != null) Destroy(gameObject);
        }
    }
}

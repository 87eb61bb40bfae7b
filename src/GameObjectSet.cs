/*
 * Small actions for UI or event wiring: toggle this object's active state, destroy it now or after
 * a delay, or destroy it after restoring TimeManager.scale to 1.
 */
using UnityEngine;

public class GameObjectSet : MonoBehaviour {
    
    public void ToggleActive()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
    public void Destroy(float delaytime)
    {
        // Invoke calls the parameterless Destroy by name after delaytime seconds of scaled game
        // time.
        Invoke("Destroy", delaytime);
    }
    public void Destroy()
    {
        Destroy(gameObject);
    }
    public void DestroyRecovyTime()
    {
		TimeManager.scale = 1f;
        Destroy(gameObject);
    }
}

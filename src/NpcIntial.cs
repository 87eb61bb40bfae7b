/*
 * On the first collision with a Ground-tagged object, spawns a smoke effect at the first contact
 * point. It enables NpcCar 0.5 s later, calls backAction after delayTime if set, and deactivates
 * the smoke after 3 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class NpcIntial : MonoBehaviour
{
    public GameObject smokeprefab;
    public float delayTime = 1.5f;
    public UnityAction backAction;

    /// <summary>
    /// Makes later ground hits do nothing.
    /// </summary>
    bool playOnce = true;
    /// <summary>
    /// 碰撞到地面时
    /// </summary>
    /// <param name="colliderRigi"></param>
    public void OnCollisionEnter(Collision colliderRigi)
    {
        Debug.Log(colliderRigi.gameObject.tag);
        if (colliderRigi.gameObject.CompareTag("Ground")&&playOnce)
        {
            playOnce=false;
            // The smoke is only deactivated later, never destroyed.
            GameObject smoke=Instantiate(smokeprefab, colliderRigi.contacts[0].point, Quaternion.identity);
            DOVirtual.DelayedCall(0.5f, () =>
            {
                gameObject.GetComponent<NpcCar>().enabled = true;
            });
            if (backAction != null)
            {
                DOVirtual.DelayedCall(delayTime, () =>
                {
                    backAction();
                });
            }
            DOVirtual.DelayedCall(3.0f, () =>
            {
                smoke.SetActive(false);
            });
        }
    }
}

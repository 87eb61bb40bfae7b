/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

}

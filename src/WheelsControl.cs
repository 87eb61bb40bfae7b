/*
 * Spins every wheel each frame by wheelDirection times wheelRotationSpeed degrees per second; the
 * default of 10 gives 10° per second around x.
 */
using UnityEngine;

public class WheelsControl : MonoBehaviour
{
    public Transform[] wheels;
    public Vector3 wheelDirection = Vector3.right;
	public float wheelRotationSpeed=10;

	void Start () {
    }

	void Update()
	{
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].transform.Rotate(wheelDirection * Time.deltaTime * wheelRotationSpeed);
        }
    }
}

/*
 * Empty marker; the reward fly animations look up its transform as their destination.
 */
using UnityEngine;

public class FinalPosition : MonoBehaviour
{
}

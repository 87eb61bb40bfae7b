/*
 * Tracks the distinct objects named "ParkCube" now inside this trigger. hitCount is the list size,
 * and target is the most recent entrant still inside.
 */
using UnityEngine;
using System.Collections.Generic;
public class ParkTriger : MonoBehaviour {
	public List<Transform> triggerInList = new List<Transform> ();
	public int hitCount
	{
		get{
			return triggerInList.Count ;
		}
		set{
			// Setting hitCount acts only on 0, which clears the list; any other value is ignored.
			if(value == 0)
			{
				triggerInList.Clear();
			}
		}
	}
	public Transform target{
		get{
			if(hitCount > 0)
			{
				return triggerInList[hitCount - 1] ;
			}
			return null ;
		}
	}
	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.name=="ParkCube")
		{
			// The Contains check keeps repeated enter events from adding the same transform twice.
			if(triggerInList.Contains(other.transform)==false)
				triggerInList.Add(other.transform);
		}

	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name=="ParkCube")
		{
			if(triggerInList.Contains(other.transform))
				triggerInList.Remove(other.transform);
		}
	}
}

/*
 * Mission node type that adds no members to MissionNode.
 */
using UnityEngine;

public class CarShowNode: MissionNode
{
    
}

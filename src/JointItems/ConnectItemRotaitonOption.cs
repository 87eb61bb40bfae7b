/*
 * Two rotation choices for a connection: the same rotation, or its inverse.
 */
namespace JointItems
{
	public enum ConnectItemRotaitonOption
	{
		SameRotation,
		InverseRotation
	}
}

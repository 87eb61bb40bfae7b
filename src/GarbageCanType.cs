/// <summary>
/// Four bin types; GarbagecanControl indexes its model lists by this order.
/// </summary>
public enum GarbageCanType
{
	Harmful, Kichen, Other, Recycle
}

/// <summary>
/// Two vehicle kinds, numbered by order: GarbageTruck is 0 and Loader is 1.
/// </summary>
public enum CarType
{
	GarbageTruck, Loader
}

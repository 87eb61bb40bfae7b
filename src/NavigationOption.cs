/// <summary>
/// Navigation modes; Map is the only value this enum defines.
/// </summary>
public enum NavigationOption
{
	Map
}

/// <summary>
/// Vehicle kinds that can be under control: garbagetruck or loader.
/// </summary>
public enum NowControlCarType
{
	garbagetruck, loader
}

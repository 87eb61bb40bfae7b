/// <summary>
/// Four round states, listed as runing, pause, win and fail.
/// </summary>
public enum GameState
{
	runing, pause, win, fail
}

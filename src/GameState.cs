/// <summary>
/// None until the first restart, so that restart reports a change to Gaming.
/// </summary>
public enum GameState
{
	None,
	Gaming,
	GameOver
}

/// <summary>
/// Level states; Scenes.Level starts the LevelControl at Playing.
/// </summary>
public enum GameStatus
{
	defaultStatus, Playing, Pause, Resume, Restart, Clear, Failed
}

/// <summary>
/// What a save holds; ConfigManager puts the player's settings in it.
/// </summary>
[System.Serializable]
public class Save
{
	public Config config;
}

/// <summary>
/// A serializable type with no fields; Program places one as DefaultData's player.
/// </summary>
[System.Serializable]
public class Player
{
}

/// <summary>
/// A serializable entry whose level the tests expect FindTapsNumLevelByLevel to match.
/// </summary>
[System.Serializable]
public class TapsNumLevel
{
	public int level;
}

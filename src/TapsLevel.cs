/// <summary>
/// A serializable entry whose level the tests expect FindTapsLevelByLevel to match.
/// </summary>
[System.Serializable]
public class TapsLevel
{
	public int level;
}

/// <summary>
/// A serializable type with no fields; Program places one as DefaultData's news.
/// </summary>
[System.Serializable]
public class NewsData
{
}

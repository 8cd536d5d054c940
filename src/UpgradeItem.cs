/// <summary>
/// A serializable type with no fields; Program gives DefaultData two of them.
/// </summary>
[System.Serializable]
public class UpgradeItem
{
}

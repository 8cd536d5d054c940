using ProtoBuf;
using System.IO;

/// <summary>
/// Reads and writes the save files in the protobuf format.
/// </summary>
public static class ProtobufProxy
{
	public static bool CheckFileExist(string path)
	{
		return File.Exists(path);
	}

	public static T Load<T>(string path)
	{
		using (FileStream file = File.OpenRead(path))
		{
			return Serializer.Deserialize<T>(file);
		}
	}

	/// <summary>
	/// Replaces whatever the file held before.
	/// </summary>
	public static void Save<T>(string path, T data)
	{
		using (FileStream file = File.Create(path))
		{
			Serializer.Serialize(file, data);
		}
	}
}

// Stand-in for the Play Games sign-in plugin: there is no Play Games service here.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate()
		{
			// Nothing to activate: UnityEngine.Social's sign-in stand-in answers on its own.
		}
	}
}

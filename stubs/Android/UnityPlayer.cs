// Stand-in for Unity's Android player class: the current activity, and messages to a GameObject by name.
namespace com.unity3d.player;

public class UnityPlayer
{
	public static object currentActivity = new game.GroupPlayActivity();

	public static void UnitySendMessage(string objectName, string methodName, string message) =>
		UnityEngine.GameObject.Find(objectName)?.SendMessage(methodName, message);
}

// Stand-in for the game's Android activity with the Group Play service and its SDK object, under the
// Java names SGPManager calls; dropConnection and closeSession play the other phones of the group.
using com.unity3d.player;

namespace game;

public class GroupPlayActivity
{
	// The ints of GroupPlayStatus; status starts UNKNOWN (0).
	const int NO_SESSION = 1, HOST_SESSION = 2;

	static SGPGroupPlay sdk;
	string objectName;
	int status;
	bool debugMode;

	public void initialize(string objectName)
	{
		this.objectName = objectName;
		status = NO_SESSION;
		sdk = new SGPGroupPlay(this);
	}

	public int getGroupPlayStatus() => status;
	public string getVersionName() => "1.0";
	public int getVersionCode() => 1;
	public bool hasSession() => status >= HOST_SESSION;
	public void setDebugMode(bool enabled) => debugMode = enabled;
	public static SGPGroupPlay getSDK() => sdk;
	public static void cleanup() => sdk = null;
	public void runGroupPlay() => Send("GroupPlayOnConnected", HOST_SESSION);
	public void dropConnection() => Send("GroupPlayOnDisconnected", status);
	public void closeSession() => Send("GroupPlayOnSessionClosed", NO_SESSION);

	void Send(string method, int newStatus)
	{
		status = newStatus;
		UnityPlayer.UnitySendMessage(objectName, method, "");
	}
}

public class SGPGroupPlay(GroupPlayActivity activity)
{
	bool ready;

	public bool isReady() => ready;
	public void start() => ready = true;
	public void resume() => ready = true;
	public void stop() => ready = false;
	public void pause() => ready = false;
	public bool setParticipantInfo(bool joined) => activity.hasSession();
}

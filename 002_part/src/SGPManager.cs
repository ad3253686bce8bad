/*
 * Exposes Android Group Play functionality to Unity scripts through a single scene object that
 * forwards each request to Java. Awake captures the current Unity activity. Some calls go straight
 * to that activity. Others go to an SDK object fetched from it on every call. Incoming connect,
 * disconnect and session-close events are passed to an optional IConnectionStatus listener.
 */
using UnityEngine;

public class SGPManager : MonoBehaviour
{
    public GroupPlayStatus GroupPlayStatus
    {
        // The Java int is cast unchecked, so a value outside the enum gives an unnamed
        // GroupPlayStatus rather than an error.
        get { return (GroupPlayStatus) _gpAndroid.Call<int>("getGroupPlayStatus"); }
    }

    public bool IsReady
    {
        get { return GetSgpGroupPlay().Call<bool>("isReady"); }
    }

    private AndroidJavaObject _gpAndroid;
    private IConnectionStatus _gpConnectionListener;

    private static SGPManager _Instance;

    public static SGPManager Instance
    {
        get
        {
            // AddComponent runs Awake at once, so the activity is already captured when the new
            // instance is returned.
            if (_Instance == null)
            {
                _Instance = new GameObject("SGPManager").AddComponent<SGPManager>();
            }
            return _Instance;
        }

        // Empty setter, so assignments to Instance are silently ignored.
        private set { }

    }

    public IConnectionStatus GpConnectionListener
    {
        get
        {
            return _gpConnectionListener;
        }
        set
        {
            _gpConnectionListener = value;
        }
    }

    public string GetVersionName()
    {
        return _gpAndroid.Call<string>("getVersionName");
    }

    public int GetVersionCode()
    {
        return _gpAndroid.Call<int>("getVersionCode");
    }

    public bool HasSession()
    {
        return _gpAndroid.Call<bool>("hasSession");
    }

    public void Stop()
    {
        GetSgpGroupPlay().Call("stop");
    }

    public void StartGP()
    {
        GetSgpGroupPlay().Call("start");
    }

    public void Pause()
    {
        GetSgpGroupPlay().Call("pause");
    }

    public void Resume()
    {
        try
        {
            GetSgpGroupPlay().Call("resume");
        }
        catch (System.Exception)
        {
            // Any failure, including a missing SDK instance, is reported to the listener as a
            // closed session instead of propagating.
            GroupPlayOnSessionClosed();
        }
    }

    public void Cleanup()
    {
        _gpAndroid.CallStatic("cleanup");
    }

    public void RunGroupPlay()
    {
        _gpAndroid.Call("runGroupPlay");
    }

   public void Initialize()
    {
        // Skipped when the activity was not captured. The GameObject name is handed to Java
        // alongside initialization.
        if (_gpAndroid != null)
            _gpAndroid.Call("initialize", gameObject.name);
        
    }

    public void SetDebug(bool enabled)
    {
        _gpAndroid.Call("setDebugMode", enabled);
    }

    [System.Obsolete]
    public bool SetParticipantInfo(bool joined)
    {
        return GetSgpGroupPlay().Call<bool>("setParticipantInfo", joined);
    }

    void Awake()
    {
        AndroidJNIHelper.debug = true;
        var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _gpAndroid = up.GetStatic<AndroidJavaObject>("currentActivity");
        Initialize();
    }

    private AndroidJavaObject GetSgpGroupPlay()
    {
        // Fetched fresh on each call rather than cached, so the null check reflects the SDK's
        // current state.
        var sgpInstance = _gpAndroid.CallStatic<AndroidJavaObject>("getSDK");
        if (sgpInstance == null)
            throw new System.NullReferenceException("No SGPGroupPlay instance available. Group Play may not be initialized!");

        return sgpInstance;
    }

    void GroupPlayOnConnected()
    {
        // With no listener set, the event is dropped.
        if (_gpConnectionListener != null)
            _gpConnectionListener.OnConnected();
    }

    void GroupPlayOnDisconnected()
    {
        if (_gpConnectionListener != null)
            _gpConnectionListener.OnDisconnected();
    }

    void GroupPlayOnSessionClosed()
    {
        if (_gpConnectionListener != null)
            _gpConnectionListener.OnSessionClosed();
    }

    private void HandleException(string message)
    {
        Debug.LogError(message);
        throw new System.Exception(message);
    }
}

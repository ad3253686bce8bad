/// <summary>
/// Callbacks that SGPManager forwards connection and session-close events to.
/// </summary>
public interface IConnectionStatus
{
    void OnConnected();
    void OnDisconnected();
    void OnSessionClosed();
}

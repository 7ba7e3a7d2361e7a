/*
 * Byte-backed connection states, running from none through connected, failed, lost and closed to
 * reconnect.
 */
namespace Protocol.Share
{
    public enum ConnectState : byte
    {
        None = 0,
        Connected = 1,
        ConnectFailed = 2,
        TryToConnect = 3,
        Disconnect = 4,
        ConnectLost = 5,
        ConnectClosed = 6,
        Connection = 7, //重新从一台服务器(中心服务器)到另一台(其他服务器)链接
        Reconnect = 8 //重新链接
    }
}

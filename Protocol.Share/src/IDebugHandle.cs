/*
 * Contract for a logging sink with separate debug, RPC and error channels.
 */
namespace Protocol.Share
{
    public interface IDebugHandle
    {
        void DebugLog(string msg);
        void RpcLog(string msg);
        void ErrorLog(string msg);
    }
}

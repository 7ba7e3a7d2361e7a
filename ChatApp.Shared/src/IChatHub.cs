using System.Threading.Tasks;
using MagicOnion;

namespace ChatApp.Shared
{
    /// <summary>
    /// Both the server and the client reference this contract, so changing a method signature or
    /// adding a method means redeploying both sides together.
    /// </summary>
    public interface IChatHub : IStreamingHub<IChatHub, IChatHubReceiver>
    {
        // Server methods must return `Task` or `Task<T>`.

        // `T` is the server return type. If you have no return value, you can use `Task<Nil>` type, or use the `Task` type.
        // It is wise to use shortest executing logic in the implementation part of the hub.
        Task JoinAsync(string username);
        Task LeaveAsync();
        /// <summary>
        /// The meaning of the returned int and of type is decided by the server implementation and
        /// is not constrained by this contract.
        /// </summary>
        Task<int> SendMessageAsync(string message, int type);
        Task SendBroadcast(int type, int sub);
        Task SendMessageExceptSelfAsync(string message);
    }
}

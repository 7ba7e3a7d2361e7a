using MagicOnion;

namespace ChatApp.Shared.Services
{
    // API Definition for MagicOnion server-client
    public interface IChatService : IService<IChatService>
    {
        // UnaryResult<T> represents asynchronous method.
        UnaryResult<MessagePack.Nil> GenerateException(string message);
        UnaryResult<MessagePack.Nil> SendReportAsync(string message);
    }
}

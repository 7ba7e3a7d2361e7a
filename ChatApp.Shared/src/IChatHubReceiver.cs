using ChatApp.Shared;

namespace ChatApp.Shared
{
    // A Receiver(client)'s method is reached from a server.
    // The method must return `void` or `Task` and have _zero or one_ argument.
    // Will not wait for the execution result, also can not return a response value.
    public interface IChatHubReceiver
    {
        /// <summary>
        /// Receiver methods are fire-and-forget, so the server cannot know whether a client has
        /// handled the call.
        /// </summary>
        void OnJoin(string userName);
        void OnLeave(string userName);

        /// <summary>
        /// The reply is a struct, so every receiver gets its own copy, although TowerCase inside it
        /// is a shared class reference.
        /// </summary>
        void OnSendMessage(MessageResponse messageResponse);

        void OnBroadcast(BroadcastResponse response);
    }
}

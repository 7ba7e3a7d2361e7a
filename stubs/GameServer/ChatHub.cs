// Game server stand-in, part 3: the chat hub, one object per connection (see GameServer.cs).
// Join/leave reach the other joined receivers; a message reaches all of them (or all but the sender);
// a broadcast reaches all of them.
using System.Threading.Tasks;
using ChatApp.Shared;

namespace TFGame.Server
{
    public class ChatHub : IChatHub
    {
        readonly GameServer server;
        readonly IChatHubReceiver receiver;
        readonly string connectionId;
        string userName;

        public ChatHub(GameServer server, IChatHubReceiver receiver, string connectionId)
        {
            this.server = server;
            this.receiver = receiver;
            this.connectionId = connectionId;
        }

        public Task JoinAsync(string username)
        {
            userName = username;
            foreach (var h in server.Join(this, true)) h.receiver.OnJoin(username);
            return Task.CompletedTask;
        }

        public Task LeaveAsync()
        {
            foreach (var h in server.Join(this, false)) h.receiver.OnLeave(userName);
            return Task.CompletedTask;
        }

        /// <summary>The number of receivers reached, -1 when the sender is muted (ChatForbidden).</summary>
        public Task<int> SendMessageAsync(string message, int type) => Task.FromResult(Say(message, type, true));

        public Task SendMessageExceptSelfAsync(string message)
        {
            Say(message, 0, false);
            return Task.CompletedTask;
        }

        public Task SendBroadcast(int type, int sub)
        {
            var response = new BroadcastResponse { Nickname = server.AccountOf(connectionId)?.Player.Nickname ?? userName, Sub = sub, Type = type };
            foreach (var h in server.Members()) h.receiver.OnBroadcast(response);
            return Task.CompletedTask;
        }

        public Task DisposeAsync() => LeaveAsync();

        int Say(string message, int type, bool toSelf)
        {
            var a = server.AccountOf(connectionId);
            if (a != null && a.Muted) return -1;
            var response = new MessageResponse
            {
                Username = a?.Player.Username, Nickname = a?.Player.Nickname ?? userName,
                VipLevel = server.VipLevel(a), Message = message, Type = type,
            };
            int reached = 0;
            foreach (var h in server.Members())
            {
                if (h == this && !toSelf) continue;
                h.receiver.OnSendMessage(response);
                reached++;
            }
            return reached;
        }
    }
}

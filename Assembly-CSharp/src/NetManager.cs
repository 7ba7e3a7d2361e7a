using System.Threading.Tasks;
using ChatApp.Shared;
using MagicOnion;
using MagicOnion.Client;
using TFGame.Shared.Services;
using UnityEngine;

/// <summary>
/// The connection to the game server: the gateway (login, version, heartbeat) from the start, the
/// game service and the chat hub after Connect(). One channel serves all three, so the server
/// knows the account by the channel's connection id set at login.
/// </summary>
public class NetManager : MonoBehaviour, IChatHubReceiver
{
    public static NetManager Instance;

    public string host = "localhost";
    public int port = 5000;

    public IGatewayService GatewayService;
    public IGameService GameService;
    public bool IsConnected;

    private Channel channel;
    private IChatHub chatHub;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
        channel = new Channel(host, port);
        GatewayService = MagicOnionClient.Create<IGatewayService>(channel);
    }

    async void Start()
    {
        // 0 stays when the server cannot be reached; LoginUI then shows the version warning.
        try
        {
            DF.NetVersoin = await GatewayService.GetVersion();
        }
        catch (RpcException e)
        {
            Debug.LogWarning("GetVersion: " + e.Message);
        }
    }

    public async void Connect()
    {
        GameService = MagicOnionClient.Create<IGameService>(channel);
        try
        {
            if (chatHub != null)
            {
                await chatHub.LeaveAsync();
                await chatHub.DisposeAsync();
            }
            chatHub = await StreamingHubClient.ConnectAsync<IChatHub, IChatHubReceiver>(channel, this);
            await chatHub.JoinAsync(DF.playerData.Name);
            IsConnected = true;
        }
        catch (RpcException e)
        {
            Debug.LogWarning("Connect: " + e.Message);
        }
    }

    public async Task DisconnectAsync()
    {
        IsConnected = false;
        if (chatHub != null)
        {
            await chatHub.LeaveAsync();
            await chatHub.DisposeAsync();
            chatHub = null;
        }
        await channel.ShutdownAsync();
    }

    public Task SendMessageExceptSelfAsync(string message)
    {
        return chatHub.SendMessageExceptSelfAsync(message);
    }

    public void SendBroadcast(int type, int sub)
    {
        chatHub.SendBroadcast(type, sub);
    }

    public void SendBroadcast(int type)
    {
        SendBroadcast(type, 0);
    }

    public void OnJoin(string userName)
    {
        ChatPanel.Instance.SystemMessageHandle("<color=#76EE00>" + userName + "</color> 上线了");
    }

    public void OnLeave(string userName)
    {
        ChatPanel.Instance.SystemMessageHandle("<color=#76EE00>" + userName + "</color> 下线了");
    }

    public void OnSendMessage(MessageResponse messageResponse)
    {
        ChatPanel.Instance.WorldMessageHandle("<color=#FFB90F>[VIP" + messageResponse.VipLevel + "]" + messageResponse.Nickname + "：</color>" + messageResponse.Message);
    }

    /// <summary>
    /// Type 4 and 1: a tower's aptitude reached the 9000-10000 band or above 10000 (titles 476, 477);
    /// 10 and 11: tower Sub mutated. Shown as GameManager shows its own local twin of the message.
    /// </summary>
    public void OnBroadcast(BroadcastResponse response)
    {
        string title, verb = Singleton<TextDataManger>.Instance.LocalLanguageDesc(860), end = Singleton<TextDataManger>.Instance.LocalLanguageDesc(861);
        switch (response.Type)
        {
            case 1:
                title = Singleton<TextDataManger>.Instance.LocalLanguageDesc(477);
                break;
            case 4:
                title = Singleton<TextDataManger>.Instance.LocalLanguageDesc(476);
                break;
            default:
                title = (TowerType)response.Sub + Singleton<TextDataManger>.Instance.LocalLanguageDesc(340);
                verb = " 的";
                end = "";
                break;
        }
        var senderLabel = "<color=#FFB90F>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(493) + "：</color>";
        var message = "<color=#76EE00>" + senderLabel + "</color>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(859) +
                     response.Nickname + verb + "<color=#FFFC00>" + title + "</color>" + end;
        ChatPanel.Instance.WorldMessageHandle(message);
        ChatPanel.Instance.SystemMessageHandle(message);
    }
}

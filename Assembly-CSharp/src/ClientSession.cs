/*
 * Session callbacks that log connection changes and hand each received GameMsg to NetService's
 * queue for handling in its Update.
 */
using BellShare;
public class ClientSession : BellSession<GameMsg>
{
    protected override void OnConnected()
    {
        Common.Log("连接服务器成功");
    }

    protected override void OnReceiveMessage(GameMsg msg)
    {
        Common.Log("RcvPack CMD:" + (CMD)msg.Cmd);
        NetService.Instance.AddNetPkg(msg);
    }

    protected override void OnDisConnected()
    {
        Common.Log("服务器断开连接");
    }
}

using MessagePack;

namespace ChatApp.Shared
{
    /// <summary>
    /// The chat join payload that the client's generated JoinRequestFormatter writes and reads, keys
    /// in its order; no contract takes it.
    /// </summary>
    [MessagePackObject]
    public struct JoinRequest
    {
        [Key(0)]
        public string RoomName { get; set; }

        [Key(1)]
        public string UserName { get; set; }

        [Key(2)]
        public string Nickname { get; set; }
    }
}

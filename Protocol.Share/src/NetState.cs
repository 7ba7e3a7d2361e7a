/*
 * Player network states covering idle, teaming, combat, disconnection and game-hall presence.
 */
namespace Protocol.Share
{
    public enum NetState
    {
        Idle = 0,
        WaitTeam = 1,
        Team = 2,
        InCombat = 3,
        Disconnected = 4,
        AwayStatus = 5,
        InGameHall = 6,
        OutGameHall = 7,
    }
}

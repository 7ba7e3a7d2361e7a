/*
 * Delegate type for reporting send, receive and resolve counters and numbers.
 */
namespace Protocol.Share
{
    public delegate void NetworkDataTraffic(int sendNumber, int sendCount, int receiveNumber, int receiveCount, int resolveNumber);
}

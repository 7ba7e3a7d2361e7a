namespace Protocol.Share
{
    /// <summary>
    /// Values start at 1, so a default of 0 is not a valid status.
    /// </summary>
    public enum AccountStatus
    {
        Normal = 1,//正常
        Rrozen = 2,//冻结
        SealNo = 3,//封禁
    }
}

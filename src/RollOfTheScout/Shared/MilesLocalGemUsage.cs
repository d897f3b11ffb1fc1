namespace RollOfTheScout.Shared
{
    /// <summary>
    /// How a gem was used. The usage report sends it as its integer value, 0 to 3.
    /// </summary>
    public enum MilesLocalGemUsage
    {
        SelfUse = 0,
        FeedNormal = 1,
        FeedDowned = 2,
        Unknown = 3
    }
}

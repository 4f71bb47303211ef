namespace PopStarArcade
{
    /// <summary>
    /// The game's own packet codes, beside the framework's NorneFen.Network.PacketType (which this enum hides inside
    /// PopStarArcade). Each request uses an odd code and its result the next even code.
    /// </summary>
    public enum PacketType
    {
        WorldRankRequest = 101,
        WorldRankResponse = 102,
        UploadUseItemRequest = 103,
        UploadUseItemResponse = 104,
        DiamondCountRequest = 105,
        UploadPurchaseStarRequest = 109,
        GetVersionRequest = 111,
    }
}

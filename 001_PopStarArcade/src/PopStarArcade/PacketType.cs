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
        DiamondCountResponse = 106,
        BillingTypeRequest = 107,
        BillingTypeResponse = 108,
        UploadPurchaseStarRequest = 109,
        UploadPurchaseStarResponse = 110,
        GetVersionRequest = 111,
        GetVersionResponse = 112,
    }
}

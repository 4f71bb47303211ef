namespace NorneFen.Version
{
    public enum VersionState
    {
        /// <summary>Not asked yet, or no server to ask.</summary>
        VS_UNKNOWN,
        VS_CHECKING,
        VS_OK,
        /// <summary>Only the patch number is newer on the server.</summary>
        VS_CAN_UPDATE,
        VS_MUST_UPDATE,
        VS_ERROR
    }
}

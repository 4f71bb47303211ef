namespace NorneFen.Network
{
    /// <summary>
    /// Data of a packet; its public fields go over the wire by name.
    /// </summary>
    public class PacketDataBase
    {
        /// <summary>
        /// The sender: the SNS user's id, "" when not signed in through SNS. Set by NetworkManager.SendRequest.
        /// </summary>
        public string UserId = "";
    }
}

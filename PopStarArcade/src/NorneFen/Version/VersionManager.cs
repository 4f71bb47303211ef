/*
 * Checks the game's own version against the newest version the game server reports. SendGetVersion
 * sets State to VS_CHECKING and asks PHGetVersion, and the reply callback replaces State with the
 * result of the comparison, or with VS_ERROR when the reply has a nonzero error code. Both
 * versions are parsed into three numbers, and the first part that differs decides the state.
 */
using NorneFen.Network;
using NorneFen.UI;
using PopStarArcade;

namespace NorneFen.Version
{
    /// <summary>
    /// Compares the game's version with the newest one the game server reports: a newer major or minor
    /// number must be installed before playing online.
    /// </summary>
    public class VersionManager : ManagerBase<VersionManager>
    {
        public const string gameVersion = "1.0";

        public VersionState State { get; private set; }

        public void SendGetVersion()
        {
            // Without a network manager or a version handler nothing is sent, and State keeps
            // whatever value it had.
            if (!NorneFen.Network.NetworkManager.instance || PHGetVersion.instance == null)
                return;
            State = VersionState.VS_CHECKING;
            PHGetVersion.instance.RequestGetVersion(OnGetVersion);
        }

        void OnGetVersion(GetVersionRequest request, GetVersionResponse response)
        {
            State = response.errorCode == 0 ? Compare(response.Version, gameVersion) : VersionState.VS_ERROR;
        }

        static VersionState Compare(string newest, string current)
        {
            int[] n = Parse(newest);
            int[] c = Parse(current);
            // Only the server's string is checked, because the current version is always the
            // gameVersion constant, which parses.
            if (n == null)
                return VersionState.VS_ERROR;
            for (int i = 0; i < 3; ++i)
            {
                // Against gameVersion 1.0: server "1.2" differs at i = 1, so the result is
                // VS_MUST_UPDATE; "1.0.3" differs at i = 2, so it is VS_CAN_UPDATE; "0.9" is
                // older, so it is VS_OK.
                if (n[i] != c[i])
                    return n[i] < c[i] ? VersionState.VS_OK : i < 2 ? VersionState.VS_MUST_UPDATE : VersionState.VS_CAN_UPDATE;
            }
            return VersionState.VS_OK;
        }

        /// <summary>
        /// "major.minor[.patch]" as three numbers, null when it is no version.
        /// </summary>
        static int[] Parse(string version)
        {
            string[] parts = (version ?? string.Empty).Split('.');
            int[] numbers = new int[3];
            // A missing patch part stays 0, so "1.0" equals "1.0.0"; a single number, or four
            // parts, gives null.
            if (parts.Length < 2 || parts.Length > 3)
                return null;
            for (int i = 0; i < parts.Length; ++i)
            {
                if (!int.TryParse(parts[i], out numbers[i]))
                    return null;
            }
            return numbers;
        }

        public void OpenBLNotice()
        {
            UIDlgCommon dlg = PopStarArcade.UIManager.instance.OpenDialog<UIDlgCommon>(DialogType.Common);
            dlg.title = "Dialog/Update/Title";
            dlg.text = "Dialog/Update/Content";
            dlg.AddLabelButton("Button/OK", true, null);
        }
    }
}

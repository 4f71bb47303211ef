/*
 * Exit dialog built on UIDlgCommon. OnClickExit closes every open dialog through UIManager, not
 * just this one.
 */
using UnityEngine;
using NorneFen;
using NorneFen.UI;
namespace PopStarArcade
{
    public class UIDlgExitGame : UIDlgCommon
    {
        public UIDialogButton buttonOK;
        public UIDialogButton buttonCancel;

        public void OnClickExit()
        {
            UIManager.instance.CloseAllDialogs();
        }
    }
}

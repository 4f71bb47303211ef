using UnityEngine;
using NorneFen.UI;

namespace PopStarArcade
{
/// <summary>
/// Adds quit-confirmation content to a UIDlgCommon on the same object. Cancel only closes the
/// dialog, and OK exits through AlvaraHelper.
/// </summary>
[RequireComponent(typeof(UIDlgCommon))]
public class UIDlgQuit : MonoBehaviour
{
	private UIDlgCommon mDialog;

	protected virtual void Start()
	{
		mDialog = GetComponent<UIDlgCommon>();
		
		mDialog.showTitle = true;
		mDialog.title = "Dialog/Quit/Title";
		mDialog.text = "Dialog/Quit/Content";
		mDialog.AddLabelButton("Button/Cancel", true, null);
		mDialog.AddLabelButton("Button/OK", true, OnQuitGame);	
	}
	
	public void OnQuitGame(UIDialogBase dlg, object arg)
	{	
		AlvaraHelper.finishGameExit();
	}
}
}

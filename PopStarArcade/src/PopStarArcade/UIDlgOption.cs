/*
 * Drives an options dialog that mirrors and edits stored settings: sound, single or double tap
 * clearing, and effect quality. Start loads the current values into the toggles, shows the SNS and
 * in-game sections as the state allows, pauses a running game and subscribes to login events.
 * OnDestroy lifts the pause and removes those subscriptions. While the dialog lives, Update keeps
 * a running game paused. The toggle handlers write straight to SoundManager, PlayerPrefs, PSALogic
 * and PerfManager, so changes apply at once rather than on close. Give up, main menu and resume
 * each leave the dialog differently.
 */
using UnityEngine;
using System.Collections.Generic;

using NorneFen;
using NorneFen.UI;
using PopStarArcade.UI;
using NorneFen.FX;
using NorneFen.GGame;
using NorneFen.Network;

using NorneFen.SNS;
using NorneFen.SNS.Msg;

namespace PopStarArcade
{
public class UIDlgOption : UIDlgCommon {
	public UIToggle toggleBGM;
	public UIToggle toggleFXSound;
	public UIToggle toggleOneClick;
	public UIToggle toggleDoubleClick;
    public UIToggle toggleQHigh;
    public UIToggle toggleQMiddle;
    public UIToggle toggleQLow;

	public UILabel labelBGM;
	public UILabel labelFXSound;

    public GameObject objectSNS;
    public GameObject objectInGame;
	
	/// <summary>
	/// Shared by both tap-mode handlers. The first handler call after the dialog opens only sets
	/// it, so only later selections report an event count.
	/// </summary>
	private bool onceOrDoubleClick = false;
    /// <summary>
    /// Follows the same first-call rule as onceOrDoubleClick, shared by the three quality handlers.
    /// </summary>
    private bool optionLevelChange=false;

   
	protected override void Start()
	{
        toggleBGM.value = SoundManager.instance.IsSoundOn(SoundType.BGM);
		toggleFXSound.value = SoundManager.instance.IsSoundOn(SoundType.FX);
		
		if (toggleOneClick && toggleDoubleClick)
		{
			// A stored 0 means one-click and any other value means double-click.
			// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts in
			// one-click mode.
			bool isOneClick = PlayerPrefs.GetInt("IsSingleClick") == 0;
			if(isOneClick){
				toggleOneClick.value = true;
			}
			else{
				toggleDoubleClick.value = true;
			}
		}

        // Levels 0, 1 and 2 map to high, middle and low. Any other level leaves all three quality
        // toggles untouched.
        if (PerfManager.instance.optionLevel == 0)
        {
            toggleQHigh.value = true;
        }
        else if (PerfManager.instance.optionLevel == 1)
        {
            toggleQMiddle.value = true;
        }
        else if (PerfManager.instance.optionLevel == 2)
        {
            toggleQLow.value = true;
        }
		
		if (objectSNS) {
			// The SNS section is hidden when the SNS manager is a dummy.
			objectSNS.SetActive(!SNSManager.instance.isDummy);
		}

        // SNS游戏内
        if (PSALogic.instance)
        {
			if ( objectInGame ) {
				objectInGame.SetActive(true);
			}
            // OnDestroy lifts this pause, so play resumes only when the dialog is destroyed.
            if (PSALogic.instance.status == GameLogicStatus.Playing)
            {
               PSALogic.instance.gameGrid.PauseGame(true);
            }
        }
        else
        {
			if ( objectInGame ) {
				objectInGame.SetActive(false);
			}
        }

        if (LoginManager.instance)
        {
            // OnDestroy removes these handlers again, so the login manager stops calling into the
            // dialog once it is gone.
            LoginManager.instance.onLoggedIn.Add(OnLoggedIn);
            LoginManager.instance.onLoggedOut.Add(OnLoggedOut);
        }
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (PSALogic.instance)
        {
            // Unpauses whenever a game logic exists, even if no game was playing when the dialog
            // opened.
            PSALogic.instance.gameGrid.PauseGame(false);
        }
        if (LoginManager.instance)
        {
            LoginManager.instance.onLoggedIn.Remove(OnLoggedIn);
            LoginManager.instance.onLoggedOut.Remove(OnLoggedOut);
        }
    }

    protected virtual void Update()
    {
        // 如果关闭的时候还没有退出当局游戏
        if (PSALogic.instance && PSALogic.instance.status == GameLogicStatus.Playing)
        {
            // Re-applies the pause every frame in case the grid was resumed while the options are
            // open.
            if (!PSALogic.instance.gameGrid.paused)
            {
                // SNS版强制重新暂停
                PSALogic.instance.gameGrid.PauseGame(true);
            }
        }
    }

    private void OnLoggedIn()
    {
    }

    private void OnLoggedOut()
    {
        // Logging out from the options sends navigation back to the root screen.
        Navigation.instance.GoRoot();
    }

    public void OnClickLogOut()
    {
        LoginManager.instance.Logout(true);
    }

    public void OnClickLogIn()
    {
        LoginManager.instance.Login();
    }

    public void OnClickCS()
    {
        UIDlgNewMail dlg = UIManager.instance.OpenDialog<UIDlgNewMail>(DialogType.NewMail);
        // The new-mail dialog is addressed to the SNS system user.
        dlg.recipient = SNSManager.instance.systemUser;
    }

	public void OnBGM()
	{
		SoundManager.instance.ToggleSound(SoundType.BGM, toggleBGM.value);
		if (labelBGM)
		{
 			// The label text comes from the localization keys for on and off.
 			labelBGM.text = LocalizationManager.instance.Get(toggleBGM.value ? "Word/On" : "Word/Off");
		}
	}
	
	public void OnFXSound()
	{
		SoundManager.instance.ToggleSound(SoundType.FX, toggleFXSound.value);
		// The single effects toggle switches FX, ambience and UI sound together.
		SoundManager.instance.ToggleSound(SoundType.Ambience, toggleFXSound.value);
		SoundManager.instance.ToggleSound(SoundType.UI, toggleFXSound.value);
		if (labelFXSound)
		{
 			labelFXSound.text = LocalizationManager.instance.Get(toggleFXSound.value ? "Word/On" : "Word/Off");
		}
	}

	public void OnClickOnce ()
	{
		if (toggleOneClick && toggleOneClick.value) {
			if ( onceOrDoubleClick ) {
				AlvaraHelper.U3DEventCount("消除模式“单”的点选次数");
			} 
			if ( !onceOrDoubleClick ) { onceOrDoubleClick = true; }
			// Uses the same encoding that Start reads: 0 selects single click.
			PlayerPrefs.SetInt("IsSingleClick",0);
			PSALogic.bDoubleClick = false;
		}
	}

	public void OnClickDouble ()
	{
	    if (toggleDoubleClick && toggleDoubleClick.value) {
			if ( onceOrDoubleClick ) {
				AlvaraHelper.U3DEventCount("消除模式“双”的点选次数");
			} 
			if ( !onceOrDoubleClick ) { onceOrDoubleClick = true; }
			// Stores 1 for double click. PSALogic.bDoubleClick is also set so the running logic
			// sees the change at once.
			PlayerPrefs.SetInt("IsSingleClick",1);
            PSALogic.bDoubleClick = true;
        }
    }

    public void OnQualityHigh()
    {
        // A handler that is called while its toggle is off changes nothing. Only the toggle that
        // is now on writes its level.
        if (toggleQHigh.value)
        {

            if (optionLevelChange)
            {
                AlvaraHelper.U3DEventCount("特效级别“高”的点选次数");
            }
            if (!optionLevelChange) { optionLevelChange = true; }

            PerfManager.instance.optionLevel = 0;
        }
    }

    public void OnQualityMiddle()
    {
        if (toggleQMiddle.value)
        {

            if (optionLevelChange)
            {
                AlvaraHelper.U3DEventCount("特效级别“中”的点选次数");
            }
            if (!optionLevelChange) { optionLevelChange = true; }

            PerfManager.instance.optionLevel = 1;
        }
    }

    public void OnQualityLow()
    {
        if (toggleQLow.value)
        {

            if (optionLevelChange)
            {
                AlvaraHelper.U3DEventCount("特效级别“低”的点选次数");
            }
            if (!optionLevelChange) { optionLevelChange = true; }

            PerfManager.instance.optionLevel = 2;
        }
    }

	public void OnGiveup()
	{
		UIDlgCommon dlg = UIManager.instance.OpenDialog<UIDlgCommon>(DialogType.Common);
		dlg.title = string.Empty;
		dlg.text = "Dialog/Giveup/Content";
		dlg.AddLabelButton("Button/No", "Blue", true, null);
		dlg.AddLabelButton("Button/Yes", "Yellow", true, OnGiveupConfirm);
	}
	
	/// <summary>
	/// Order: discard the play data, close the confirmation and this dialog, end the stage, then
	/// switch the stage logic to the result screen.
	/// </summary>
	private void OnGiveupConfirm(UIDialogBase dlg, object arg)
	{
		PSADataManager.instance.playData.ClearData();
		dlg.CloseDialog();
		CloseDialog();
		PSADataManager.instance.gameData.EndStage();
		StageLogic.instance.EnterStatus(StageLogicStatus.GameResult);
	}

	public void OnMainMenu()
	{
        // Play data is saved before navigating back.
        PSADataManager.instance.playData.SaveData(false);

        Navigation.instance.GoBack(0.5f);
	}

	public void OnResume()
	{
		CloseDialog();
	}
}
}

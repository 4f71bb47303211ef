/*
 * Dialog with an up user, a down user and score labels. Start launches ProcessChange, which ends
 * at once, and both buttons simply close the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using NorneFen;
using NorneFen.SNS;

namespace PopStarArcade
{
    public class UIDlgChangeRank : NorneFen.UI.UIDialogBase
    {
        [NonSerialized]
        public SNSUser upUser;
        [NonSerialized]
        public SNSUser downUser;
        public UILabel gameScore;
        public UILabel highScore;

        protected override void Start()
        {
            base.Start();
            StartCoroutine(ProcessChange());
        }
        IEnumerator ProcessChange()
        {
            yield break;
        }
        public void OnClickClose()
        {
            CloseDialog();
        }

        public void OnClickSend()
        {
            CloseDialog();
        }

    }
}

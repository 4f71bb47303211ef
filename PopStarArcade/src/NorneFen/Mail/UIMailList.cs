/*
 * Shows the mail list as a one-column grid filled from MailManager. On Start it subscribes to
 * MailManager's refresh and refresh-error events and asks for a refresh, showing a "RefreshMail"
 * wait indicator when RefreshMails returns true. A successful refresh copies the manager's mail
 * dictionary into mailData and rebuilds the grid, and grid items read that list by their index. A
 * failed refresh can show a localized error dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NorneFen.Network;
using NorneFen.SNS;
using NorneFen.UI;

namespace NorneFen.Mail
{
    public class UIMailList : UIGrid
    {
        public string refreshErrorKey;
        public List<MailData> mailData = new List<MailData>();

        protected override void Start()
        {
            base.Start();

            MailManager.instance.onRefreshMailData.Add(OnRefreshMailData);
            MailManager.instance.onRefreshMailDataError.Add(OnRefreshMailDataError);
            if (MailManager.instance.RefreshMails())
            {
                UIManager.instance.StartWaiting("RefreshMail");
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The manager may already be destroyed during teardown, so removing the handlers is
            // guarded.
            if (MailManager.instance)
            {
                MailManager.instance.onRefreshMailData.Remove(OnRefreshMailData);
                MailManager.instance.onRefreshMailDataError.Remove(OnRefreshMailDataError);
            }
        }

        void OnRefreshMailData()
        {
            UIManager.instance.EndWaiting("RefreshMail");

            ClearList();

            mailData.Clear();

            foreach (KeyValuePair<string, MailData> data in MailManager.instance.mailDatas)
            {
                mailData.Add(data.Value);
            }

            // There is one row per mail, e.g. 5 mails give a 1x5 grid. InitList then builds items
            // that index into mailData, so mailData must be filled first.
            columns = 1;
            rows = mailData.Count;
            InitList();
        }

        void OnRefreshMailDataError(ErrorCode errorCode, string error)
        {
            UIManager.instance.EndWaiting("RefreshMail");

            // With no refreshErrorKey, the error only ends the wait and no dialog is shown.
            if (!String.IsNullOrEmpty(refreshErrorKey))
            {
                var dlg = UIManager.instance.OpenErrorDialog();

                // The localized text is used as a format string whose {0} receives the error
                // message.
                dlg.text = String.Format(LocalizationManager.instance.Get(refreshErrorKey), error);
            }
        }

        public void ReceiveContentAll()
        {
            MailManager.instance.ReceiveContentAll();
        }
    }
}

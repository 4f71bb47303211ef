/*
 * Keeps a local copy of the player's mails keyed by guid and keeps it in step with the server
 * through the PH packet handlers. RefreshMails replaces the whole dictionary from the server's
 * list and then fires onRefreshMailData. Claiming, deleting and sending each send one request and
 * update the dictionary or fire their listener list from the response callback. The listener lists
 * are plain delegate lists that callers add to; failures reach listeners only through
 * onRefreshMailDataError or the raw responses passed to onReceiveContent and onSendMail.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NorneFen.Network;
using PopStarArcade;

namespace NorneFen.Mail
{
    /// <summary>
    /// The player's mailbox as the server keeps it: refresh, claim the attached items, delete, send.
    /// </summary>
    public class MailManager : ManagerBase<MailManager>
    {
        /// <summary>
        /// Keyed by guid. Only a successful refresh replaces its contents, and only DeleteMail
        /// removes single entries.
        /// </summary>
        public Dictionary<string, MailData> mailDatas = new Dictionary<string, MailData>();

        public List<Action> onRefreshMailData = new List<Action>();
        public List<Action<ErrorCode, string>> onRefreshMailDataError = new List<Action<ErrorCode, string>>();
        public List<Action<MailStatusRequest, MailStatusResponse>> onReceiveContent = new List<Action<MailStatusRequest, MailStatusResponse>>();
        public List<Action<SendMailRequest, SendMailResponse>> onSendMail = new List<Action<SendMailRequest, SendMailResponse>>();

        /// <summary>
        /// True while a list request is outstanding; only OnResponseMails clears it.
        /// </summary>
        private bool mRefreshing;

        /// <summary>
        /// Starts loading the mails; false when a refresh is already running or there is no network.
        /// </summary>
        public bool RefreshMails()
        {
            // Also refuses when no PHRequestMails handler has been constructed yet.
            if (mRefreshing || PHRequestMails.instance == null || Application.internetReachability == NetworkReachability.NotReachable)
                return false;

            mRefreshing = true;
            PHRequestMails.instance.RequestMails(OnResponseMails);
            return true;
        }

        void OnResponseMails(MailListRequest request, MailListResponse response)
        {
            // Cleared before the error check, so a failed refresh can still be retried.
            mRefreshing = false;
            if (response.errorCode != 0)
            {
                onRefreshMailDataError.Invoke((ErrorCode)response.errorCode, response.errorString);
                return;
            }

            // The old mails are cleared only after a successful response, so after an error the
            // previous list stays.
            mailDatas.Clear();
            foreach (MailEntry entry in response.Mails)
            {
                MailData mail = new MailData();
                mail.guid = entry.Guid;
                mail.senderId = entry.SenderId;
                // Senders who are not friends (the customer service) show as the system user.
                mail.sender = SNSManager.instance.GetFriend(entry.SenderId) ?? SNSManager.instance.systemUser;
                // Server values are 0 for new, 1 for read and 2 for content received.
                mail.status = (MailStatus)entry.Status;

                MailContentItem content = new MailContentItem();
                content.message = entry.Message;
                // A null or empty item id leaves the template null, meaning the mail has no item.
                content.itemTemplate = string.IsNullOrEmpty(entry.ItemId) ? null : ItemManager.instance.GetTemplate(entry.ItemId);
                content.itemCount = entry.ItemCount;
                mail.content = content;

                // Written through the indexer, so when a guid appears twice the later entry wins
                // instead of throwing.
                mailDatas[mail.guid] = mail;
            }
            onRefreshMailData.Invoke();
        }

        /// <summary>
        /// Asks the server to set the mail to content received. On success the item named in the
        /// response, not the cached content, is added to ItemManager and the local mail is marked
        /// received. Listeners get the response whatever its error code. The waiting key passed to
        /// StartWaiting and EndWaiting must match.
        /// </summary>
        public void ReceiveContent(string guid, bool showWaiting = false)
        {
            if (showWaiting)
                UIManager.instance.StartWaiting("ReceiveContent");

            PHMailStatus.instance.RequestMailStatus(guid, (int)MailStatus.ContentReceived, delegate(MailStatusRequest request, MailStatusResponse response)
            {
                if (showWaiting)
                    UIManager.instance.EndWaiting("ReceiveContent");

                MailData mail;
                if (response.errorCode == 0)
                {
                    // A null ItemId is looked up as an empty string. When no template is found, no
                    // item is added.
                    ItemTemplate template = ItemManager.instance.GetTemplate(response.ItemId ?? string.Empty);
                    if (template)
                        ItemManager.instance.AddItem(template, response.ItemCount);
                    // A mail no longer held locally is simply skipped.
                    if (mailDatas.TryGetValue(guid, out mail))
                        mail.status = MailStatus.ContentReceived;
                }
                onReceiveContent.Invoke(request, response);
            });
        }

        /// <summary>
        /// Claims the item of every mail that still has one.
        /// </summary>
        public void ReceiveContentAll()
        {
            // Sends one request per claimable mail without waiting for any of them, and without a
            // waiting screen. Each response fires onReceiveContent separately.
            foreach (MailData mail in mailDatas.Values)
            {
                if (mail.status != MailStatus.ContentReceived && mail.content.receivable)
                    ReceiveContent(mail.guid);
            }
        }

        public void DeleteMail(string guid, bool showWaiting)
        {
            if (showWaiting)
                UIManager.instance.StartWaiting("DeleteMail");

            // A successful deletion fires the refresh listeners only if the guid was held locally;
            // a failed one changes nothing and tells nobody.
            PHDeleteMail.instance.RequestDeleteMail(guid, delegate(DeleteMailRequest request, DeleteMailResponse response)
            {
                if (showWaiting)
                    UIManager.instance.EndWaiting("DeleteMail");

                // Lists showing the mails rebuild from the remaining ones.
                if (response.errorCode == 0 && mailDatas.Remove(guid))
                    onRefreshMailData.Invoke();
            });
        }

        public void SendMail(string receiverId, string message)
        {
            // Leaves the local mails unchanged; the listeners receive the raw response.
            PHSendMail.instance.RequestSendMail(receiverId, message, delegate(SendMailRequest request, SendMailResponse response)
            {
                onSendMail.Invoke(request, response);
            });
        }
    }
}

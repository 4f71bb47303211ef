/*
 * A grid row that shows one mail. On init it takes its MailData from the owning UIMailList by item
 * index, looks up the sender among SNS friends and refreshes that friend's data when found.
 * ReceiveContent asks MailManager to receive this mail's content by its guid.
 */
using UnityEngine;
using NorneFen.SNS;
using NorneFen.UI;

namespace NorneFen.Mail
{
    public class UIMailListItem : UIGridItem
    {
        [DataObservable]
        public MailData mailData;

        protected UIMailList mList;

        public SNSUser snsUser;

        protected override void InitItem()
        {
            base.InitItem();

            mList = mGrid as UIMailList;

            mailData = mList.mailData[itemData.index];

            // snsUser stays null when the sender is not a friend.
            snsUser = SNSManager.instance.GetFriend(mailData.senderId);

            if (snsUser != null)
            {
                snsUser.UpdateData();
            }
        }

        protected override void UpdateItem()
        {
            base.UpdateItem();
        }

        public void ReceiveContent()
        {
            MailManager.instance.ReceiveContent(mailData.guid);
        }
    }
}

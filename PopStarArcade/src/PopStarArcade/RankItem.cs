using UnityEngine;
using NorneFen;
using NorneFen.SNS;
using NorneFen.UI;

namespace PopStarArcade
{
    /// <summary>
    /// One row of the friend ranking: the user's rank, name and best score.
    /// </summary>
    public class RankItem : UIGridItem
    {
        public UILabel labelRank;
        public UILabel labelName;
        public UILabel labelScore;
        // Shown while the wait for the next heart to this friend runs.
        public GameObject objectTime;

        [System.NonSerialized]
        public string friendId;

        private SNSUser mUser;

        protected override void InitItem()
        {
            base.InitItem();
            mUser = ((UISNSFriendList)mGrid).friendList[index];
            friendId = mUser.id;
        }

        protected override void UpdateItem()
        {
            base.UpdateItem();
            RefreshItem();
        }

        public void RefreshItem()
        {
            labelRank.text = (index + 1).ToString("N0");
            labelName.text = mUser.name;
            labelScore.text = mUser[PSADataManager.instance.gameData.keyMaxScore].number.ToString("N0");
        }

        public void ShowTime(bool show = true)
        {
            if (objectTime)
                objectTime.SetActive(show);
        }
    }
}

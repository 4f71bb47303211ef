/*
 * Builds a single-column grid of SNS users sorted by best score whenever login completes. It
 * rebuilds from scratch each time, and afterwards it records the player's own row in selfItem.
 * Subclasses hook in after sorting and after the grid is built.
 */
using UnityEngine;
using System.Collections.Generic;
using NorneFen.UI;
using PopStarArcade;

namespace NorneFen.SNS
{
    /// <summary>
    /// Grid of the player's friends and the player, best score first, one row each. Built once logged in.
    /// </summary>
    public class UISNSFriendList : UIGrid
    {
        public List<SNSUser> friendList = new List<SNSUser>();
        public UIGridItem selfItem;

        protected override void Start()
        {
            base.Start();
            // Subscribes before checking the current state, so the list is built whether login
            // finishes before or after Start.
            LoginManager.instance.onLoggedIn.Add(OnLoggedIn);
            if (LoginManager.instance.isLoggedIn)
                OnLoggedIn();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Skips the removal when LoginManager has already been destroyed.
            if (LoginManager.instance)
                LoginManager.instance.onLoggedIn.Remove(OnLoggedIn);
        }

        protected virtual void OnLoggedIn()
        {
            SNSManager sns = SNSManager.instance;
            string key = PSADataManager.instance.gameData.keyMaxScore;

            ClearList();
            friendList = new List<SNSUser>();
            // Every id is resolved through GetFriend, and the result is added even when it is
            // null.
            foreach (string id in sns.GetFriendIds(true))
            {
                friendList.Add(sns.GetFriend(id));
            }
            // Sorts descending by the max-score entry; for example, scores 120 and 300 sort as 300
            // then 120.
            friendList.Sort(delegate(SNSUser a, SNSUser b) { return b[key].number.CompareTo(a[key].number); });
            // Called before the grid is built, so a subclass can reorder or filter friendList.
            OnSortedList();

            // One column and one row per user.
            columns = 1;
            rows = friendList.Count;
            InitList();
            // The player's index in the sorted list picks which grid row belongs to the player.
            selfItem = GetItemData(friendList.IndexOf(sns.selfUser)).gridItem;
            OnInitFriendList();
        }

        protected virtual void OnSortedList()
        {
        }

        protected virtual void OnInitFriendList()
        {
        }
    }
}

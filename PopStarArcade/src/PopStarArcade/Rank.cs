/*
 * Extends the rank list with pull-to-refresh, a rank-change animation and feedback after sending
 * heart mail. Releasing a drag while the camera is at least refreshOffset above the top bound sets
 * mShouldRefresh. Update sends the refresh once the camera is back within that offset, and
 * LateUpdate holds the camera at the saved position until the rebuilt list arrives.
 * OnInitFriendList then restores the camera, centres on an unchanged rank, or animates the change
 * through RankBase.ChangeRank. Mail results from MailManager open a dialog and refresh the
 * receiver's row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NorneFen;
using NorneFen.Mail;
using NorneFen.Network;
using NorneFen.SNS;
using NorneFen.UI;

namespace PopStarArcade
{
    public class Rank : RankBase
    {
        /// <summary>
        /// Copied back into friendList after a rank-change animation ends.
        /// </summary>
        public List<SNSUser> originFriendList;

        /// <summary>
        /// NonSerialized keeps these public fields out of Unity's serialized data; prevRank and
        /// newRank are compared in OnInitFriendList, and equal values skip the animation.
        /// </summary>
        [NonSerialized]
        public int prevRank;
        [NonSerialized]
        public int newRank;

        /// <summary>
        /// mShouldRefresh marks a pull that reached the threshold, and mIsRefreshing marks a
        /// request in flight while the camera is pinned.
        /// </summary>
        private bool mShouldRefresh;
        private bool mIsRefreshing;
        private Vector3 mPrevCamPos;
        private string mLastReceiver;

        public string rankKey = "SelfRank";
        public float refreshOffset = 80f;

        void TestCallBack(string str)
        {
            Logger.Log("XXXX:" + str);
        }

        protected override void Start()
        {
            base.Start();
            // OnSendMail is removed again in OnDestroy.
            MailManager.instance.onSendMail.Add(OnSendMail);
            draggableCamera.onPress.Add(OnDragPressed);
        }

        public void InviteOnClick()
        {
            if (AlvaraHelper.IsNetWork())
            {
                AlvaraHelper.Invite();
            }
            else
            {
                UIDlgCommon dlg = UIManager.instance.OpenErrorDialog();
                dlg.title = "Dialog/Error/NoticeList/Title";
                dlg.text = "Dialog/Error/NoticeList/Content";
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // MailManager.instance may already be destroyed during teardown, hence the check.
            if (MailManager.instance)
                MailManager.instance.onSendMail.Remove(OnSendMail);
        }

        /// <summary>
        /// 위로 충분히 당긴 뒤 놓으면 랭크를 새로 고친다.
        /// </summary>
        void OnDragPressed(bool isPressed)
        {
            if (isPressed)
                return;

            // This is the distance above the top bound: camera y 390 with a bound max of 300 gives
            // 90, which reaches the default 80 and arms a refresh.
            float offset = mCameraTransform.localPosition.y - cameraBounds.max.y;
            if (offset < refreshOffset)
                return;

            mShouldRefresh = true;
        }

        protected override void Update()
        {
            base.Update();
            if (mShouldRefresh)
            {
                float offset = mCameraTransform.localPosition.y - cameraBounds.max.y;
                // Refreshes on the first frame the offset is at or below refreshOffset, saving the
                // camera position at that moment for LateUpdate.
                if (offset <= refreshOffset)
                {
                    mPrevCamPos = mCameraTransform.localPosition;
                    RefreshRank();
                }
            }
        }

        protected virtual void LateUpdate()
        {
            // Runs after Update each frame and pins the camera while a request is pending.
            if (mIsRefreshing)
                mCameraTransform.localPosition = mPrevCamPos;
        }

        public void RefreshRank()
        {
            PSAGameData gameData = PSADataManager.instance.gameData;
            // Keys for both stored values are sent as one comma-joined string.
            string keys = gameData.keyMaxScore + "," + gameData.keyMaxStage;

            // Clearing mShouldRefresh first stops Update from sending a second request on the next
            // frame.
            mShouldRefresh = false;
            mIsRefreshing = true;
            PHFriendData.instance.RequestFriendData(SNSManager.instance.GetFriendIds(true), keys, OnResponseRank);
        }

        void OnResponseRank(FriendDataRequest request, FriendDataResponse response)
        {
            // On success the list is cleared and rebuilt through OnLoggedIn, and mIsRefreshing
            // stays set until OnInitFriendList runs. On failure it is cleared here so LateUpdate
            // stops pinning the camera.
            if (response.errorCode == 0)
            {
                ClearList();
                OnLoggedIn();
            }
            else
            {
                mIsRefreshing = false;
            }
        }

        /// <summary>
        /// The base implementation is not called, so nothing happens after sorting.
        /// </summary>
        protected override void OnSortedList()
        {
        }

        protected override void OnInitFriendList()
        {
            base.OnInitFriendList();
            UpdateBounds(true);

            // After a refresh the camera returns to the pulled position and no rank animation
            // runs.
            if (mIsRefreshing)
            {
                MoveToPosition(mPrevCamPos, true, true, 0f);
                mIsRefreshing = false;
                return;
            }

            if (prevRank == newRank)
            {
                MoveToItem(newRank, 0, true);
                return;
            }

            // The new rank is stored in game data before animating, and the following line sets
            // the camera's x to 0 by subtracting its own x.
            PSADataManager.instance.gameData.scoreRank = newRank;
            ChangeRank(newRank);
            mCameraTransform.localPosition += Vector3.left * mCameraTransform.localPosition.x;
        }

        protected override void OnPostChangeRank()
        {
            base.OnPostChangeRank();
            // Restores the list saved in originFriendList once the animation has finished.
            friendList = originFriendList;
        }

        void OnSendMail(SendMailRequest request, SendMailResponse response)
        {
            if (response.errorCode == 0)
            {
                UIDlgCommon dlg = UIManager.instance.OpenDialog<UIDlgCommon>(DialogType.Common);
                dlg.title = string.Empty;
                dlg.showCloseButton = false;
                dlg.text = "Message/SendHeartSuccess";
                dlg.AddLabelButton("Button/Close", true, null);
                // The "Send message" button carries ReceiverId as clickArg, and OnSendMessage
                // casts it back to string.
                dlg.AddLabelButton("Button/SendMsg", false, OnSendMessage).clickArg = request.ReceiverId;
                dlg.onCloseDialog.Add(OnSendMailClosed);

                // The receiver is remembered so OnSendMailClosed can find the same row, which has
                // ShowTime(false) called here and ShowTime() when the dialog closes.
                mLastReceiver = request.ReceiverId;
                foreach (RankItem item in mVisibleItems)
                {
                    if (item.friendId == mLastReceiver)
                    {
                        item.RefreshItem();
                        item.ShowTime(false);
                        break;
                    }
                }
            }
            else
            {
                UIDlgCommon dlg = UIManager.instance.OpenErrorDialog();
                // The localized text is used as a format string with errorString as its argument.
                dlg.text = string.Format(LocalizationManager.instance.Get("Dialog/Error/SendHeart/Content"), response.errorString);
            }
        }

        void OnSendMailClosed(UIDialogBase dlg)
        {
            foreach (RankItem item in mVisibleItems)
            {
                if (item.friendId == mLastReceiver)
                {
                    item.ShowTime();
                    break;
                }
            }
        }

        void OnSendMessage(UIDialogBase dlg, object arg)
        {
            dlg.CloseDialog();
            // clickArg was set to the receiver id, so the cast is to string.
            string friendId = (string)arg;
            if (AlvaraHelper.IsNetWork())
                AlvaraHelper.SendToFriends(friendId);
        }
    }
}

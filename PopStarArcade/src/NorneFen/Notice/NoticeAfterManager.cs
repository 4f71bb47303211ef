/*
 * Keeps a local cache of notices and tracks a "new since" base time kept in local storage.
 * Requests go out through the PH handler objects made in Awake. Each response handler updates the
 * cache first and then invokes the matching public event list, so listeners always see the updated
 * data. After login, LoadNewInfo restores the base time. RefreshNewCount can move that time to now
 * and then asks the server for the count of newer notices.
 */
using System.Collections.Generic;
using System;

using MiniJSON;

using NorneFen.Network;
namespace NorneFen.Notice
{
    public class NoticeAfterManager : ManagerBase<NoticeAfterManager>
    {
        // 公告数据
        private Dictionary<string, NoticeAfterData> mNoticeDict = new Dictionary<string, NoticeAfterData>();
        private List<NoticeAfterData> mNoticeList = new List<NoticeAfterData>();

        #region for response
        /// <summary>
        /// Each event list is invoked from its response handler on error responses as well as on
        /// success, so listeners must check errorCode themselves.
        /// </summary>
        public EventDelegates2<NoticeListRequest, NoticeListResponse> onNoticeList = 
			new EventDelegates2<NoticeListRequest, NoticeListResponse>();
		public EventDelegates2<NoticeContentRequest, NoticeContentResponse> onNoticeContent = 
			new EventDelegates2<NoticeContentRequest, NoticeContentResponse>();
		public EventDelegates2<NoticeNewCountRequest, NoticeNewCountResponse> onNoticeNewCount = 
			new EventDelegates2<NoticeNewCountRequest, NoticeNewCountResponse>();
		#endregion

		PHNoticeList mPHNoticeList;
		PHNoticeContent mPHNoticeContent;
		PHNoticeNewCount mPHNoticeNewCount;

        /// <summary>
        /// Local storage key for the small JSON object holding BaseTime.
        /// </summary>
        public const string KEY_NewInfo = "NoticeNewInfo";
        private int mNewCount;
        /// <summary>
        /// Stays MinValue until LoadNewInfo or SaveNewInfo runs after login.
        /// </summary>
        private DateTime mNewBaseTime = DateTime.MinValue;
        public List<NoticeAfterData> noticeList { get { return mNoticeList; } }
        [DataObservable]
        public int newCount
        {
            get { return mNewCount; }
            // Passes the value to UpdateData under the name "newCount" on every set, even when the
            // value does not change.
            set { mNewCount = value; UpdateData("newCount", newCount);}
        }
        public DateTime newBaseTime { get { return mNewBaseTime; } }

        protected override void Awake()
        {
            // The handlers are created here, before any Start runs, so requests made from other
            // components' Start find them ready.
            base.Awake();
            mPHNoticeList = new PHNoticeList();
            mPHNoticeContent = new PHNoticeContent();
            mPHNoticeNewCount = new PHNoticeNewCount();
        }
        protected virtual void Start()
        {
            // A login that finished before this Start would not raise the event again, so it is
            // handled at once and then the handler is subscribed for later logins.
            if (LoginManager.instance.isLoggedIn)
                OnLoggedIn();
            LoginManager.instance.onLoggedIn.Add(OnLoggedIn);
        }
        private void OnLoggedIn()
        {
            LoadNewInfo();
        }

        public void LoadNewInfo()
        {
            DataStorageValue v = DataStorageManager.instance.LoadString(KEY_NewInfo);
            // This value is overwritten when a stored BaseTime parses. On each failure path (no
            // stored value, JSON that is not an object, no parsable BaseTime), SaveNewInfo
            // rewrites storage with the current time instead.
            mNewBaseTime = Clock.UtcNow;
            if (!v.isValid || string.IsNullOrEmpty(v.parsed))
            {
                SaveNewInfo();
                return;
            }
            Dictionary<string, object> json = Json.Deserialize(v.parsed) as Dictionary<string, object>;
            if (json == null)
            {
                SaveNewInfo();
                return;
            }
            if (!Util.ParseDateTime(json, "BaseTime", ref mNewBaseTime))
            {
                SaveNewInfo();
                return;
            }
        }
        public void RefreshNewCount(bool updateTime)
        {
            // With updateTime true, the base time moves to now before the request, so the count
            // covers only notices after this moment.
            if (updateTime)
                SaveNewInfo();
            RequestNoticeNewCount();
        }
        public void SaveNewInfo()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            mNewBaseTime = Clock.UtcNow;  // 设置基准时间
            // Written in DateTime's default string form; LoadNewInfo reads it back through
            // Util.ParseDateTime.
            json.Add("BaseTime", mNewBaseTime.ToString());
            DataStorageManager.instance.SaveString(KEY_NewInfo, Json.Serialize(json));
        }
        public NoticeAfterData AddNoticeData(string noticeId, int noticeSeq)
        {
            return AddNoticeData(noticeId, noticeSeq, true);
        }
        /// <summary>
        /// A known id only gets its sequence updated, and the list is re-sorted only if the
        /// sequence changed and sort is true. A new id is added to both collections. Passing sort
        /// false lets a batch caller sort once at the end.
        /// </summary>
        public NoticeAfterData AddNoticeData(string noticeId, int noticeSeq, bool sort)
        {
            NoticeAfterData data;
            if (mNoticeDict.TryGetValue(noticeId, out data))
            {
                if (data.noticeList != noticeSeq)
                {
                    data.noticeList = noticeSeq;
                    if (sort)
                        mNoticeList.Sort(CompareNotice);
                }
                return data;
            }
            data = new NoticeAfterData();
            data.noticeContentID = noticeId;
            data.noticeList = noticeSeq;
            mNoticeDict.Add(noticeId, data);
            mNoticeList.Add(data);
            if (sort)
                mNoticeList.Sort(CompareNotice);
            return data;
        }
        private int CompareNotice(NoticeAfterData data1, NoticeAfterData data2)
        {
            // Orders by descending sequence: for sequences 5 and 9 it returns 9 - 5 = 4, so the 9
            // comes first.
            return data2.noticeList - data1.noticeList;
        }
        public NoticeAfterData GetNoticeData(string noticeId)
        {
            NoticeAfterData data;
            // Unknown ids give null rather than an exception.
            if (!mNoticeDict.TryGetValue(noticeId, out data))
                return null;
            return data;
        }
        public void ClearNoticeData()
        {
            mNoticeDict.Clear();
            mNoticeList.Clear();
        }

        public void RequestNoticeList(int noticeSeq,int count, bool wait)
        {
            if (wait)
                UIManager.instance.StartWaiting("NoticeList");
            mPHNoticeList.RequestNoticeList(
                noticeSeq, count,
                OnResponseNoticeList);
        }
        private void OnResponseNoticeList(NoticeListRequest request, NoticeListResponse response)
        {
			UIManager.instance.EndWaiting("NoticeList");
			if (response.errorCode == ResponseErrorCode.Success) {
				foreach (NoticeListResponse.NoticeItem item in response.List) {
					// Adds with sort false; subject and time are overwritten on every response,
					// even for notices already cached.
					NoticeAfterData newData = NoticeAfterManager.instance.AddNoticeData (item.Id, item.Seq, false);
					newData.subject = item.Subject;
					newData.noticeTime = item.Time;
				}
			}
			// One sort covers the whole batch and runs even when the response failed.
			mNoticeList.Sort (CompareNotice);
			onNoticeList.Invoke (request, response);
        }
        public void RequestNoticeContent(string noticeId, bool wait)
        {
            if (wait)
                UIManager.instance.StartWaiting("NoticeContent");
            mPHNoticeContent.RequestNoticeContent(
                noticeId,
                OnResponseNoticeContent);
        }
        private void OnResponseNoticeContent(NoticeContentRequest request, NoticeContentResponse response)
        {
			UIManager.instance.EndWaiting("NoticeContent");
			if (response.errorCode == ResponseErrorCode.Success) {
				// Content is stored only for notices already in the cache. A response for an
				// unlisted id still reaches listeners but is not kept.
				NoticeAfterData data = NoticeAfterManager.instance.GetNoticeData (response.Id);
				if (data != null) {
					data.noticeContent = response.Content;
				}
			}
			onNoticeContent.Invoke (request, response);
        }
        public void RequestNoticeNewCount()
        {
            // Sends the current base time, so the server's answer is relative to the last
            // LoadNewInfo or SaveNewInfo.
            mPHNoticeNewCount.RequestNoticeNewCount(newBaseTime,
                OnResponseNoticeNewCount);
        }
        private void OnResponseNoticeNewCount(NoticeNewCountRequest request, NoticeNewCountResponse response)
        {
            // The response is forwarded unchanged; newCount is not set here.
            onNoticeNewCount.Invoke(request, response);
        }
    }
}

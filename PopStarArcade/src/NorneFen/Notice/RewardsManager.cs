/*
 * Fetches notices from the server and keeps them in a list with unique ids, and separately fills
 * and shows a seven-slot rewards panel. ReqeuestRewards starts a coroutine that posts the request
 * and expects a JSON array back. Each element that has an "Id" is looked up or added through
 * AddRewardsData, and its title and contents are then overwritten. When the last element is
 * reached, the coroutine opens the notice dialog and raises rewardsContent with that record.
 * RewardsTest fills three parallel arrays and then calls OpenRewardsDialog, which copies them into
 * a RewardsChanged instance built from prefab.
 */
using NorneFen.Core;
using NorneFen.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PopStarArcade;
using Logger = NorneFen.Core.Logger;

namespace NorneFen.Notice
{
    public class RewardsManager : ManagerBase<RewardsManager>
    {
        public static string requestRewardsURL = GameConfig.gameUrl + "/notification";
        public GameObject prefab;

        /// <summary>
        /// 1为广告,2为奖励 
        /// </summary>
        public int RewardsType = 2;
        /// <summary>
        /// Raised once per response, with the record built from the last array element, and only
        /// after the notice dialog opened.
        /// </summary>
        public EventDelegates1<RewardsData> rewardsContent = new EventDelegates1<RewardsData> ();

		/// <summary>
		/// Returns the live internal list, so callers see every later addition.
		/// </summary>
		public List<RewardsData> NoticeAFList {
			get {
				return rewardsList;
			}
		}

		bool isActive;
		/// 领取各种奖励数量 //////////////
		List<RewardsData> rewardsList = new List<RewardsData> ();
		/// <summary>
		/// These three arrays are parallel: index i of each describes the same reward slot, and
		/// there are seven slots in all.
		/// </summary>
		string[] rewardsType = new string[7];
		int[] rewardsTypeNum = new int[7];
		int[] rewardsNum = new int[7];
		/// <summary>
		/// Handed to RewardsChanged.rewardNum when the panel opens.
		/// </summary>
		int totalNmu = 5;
		string colorDiamond = "Item_Icon_Shop_Diamond";
		string colorHeart = "Item_Icon_Shop_Heart";

		protected override void Awake ()
        {
		}
        protected virtual void Start ()
        {
		}

		void UpdateRRR ()
        {
            Debug.Log ("ZZZZZZZisLoggedIn:  " + LoginManager.instance.isLoggedIn + "    isOnline:  " + LoginManager.instance.isOnline);
		}
        /// <summary>
        /// Stores a record only when no entry already has this noticeId, keeping ids unique in the
        /// list; otherwise returns the stored entry.
        /// </summary>
        public RewardsData AddRewardsData (string noticeId)
        {
			// Built up front and swapped for the stored record on a match, so a repeated id
			// returns the existing instance.
			RewardsData rewardsData = new RewardsData ();
			bool isNoticeId = false;
			for (int i = 0; i < rewardsList.Count; i++) {
				if (noticeId == rewardsList [i].noticeId) {
					isNoticeId = true;
					rewardsData = rewardsList [i];
					break;
				}
			}
			if (!isNoticeId) {
				rewardsData.noticeId = noticeId;
				rewardsList.Add (rewardsData);
			}
			return rewardsData;
		}

		/// <summary>
		/// Linear search by id; returns null when no record matches.
		/// </summary>
		public RewardsData GetRewardsData (string noticeId)
        {
			for (int i = 0; i < rewardsList.Count; i++) {
				if (rewardsList [i].noticeId == noticeId) {
					return rewardsList [i];
				}
			}
			return null;
		}
		public void ReqeuestRewards ()
        {
			StartCoroutine (ProcessRequestRewards ());
		}

		IEnumerator ProcessRequestRewards()
        {
			var form = new WWWForm();
			form.AddField("Type", RewardsType);
			form.AddField("SNS",  "SNSQQ");
            // The coroutine resumes only once the POST completes.
            WWW www = new WWW (requestRewardsURL, form);
            yield return www;

            // On a transport error nothing in the list changes; the request is disposed and the
            // coroutine ends.
            if (www.error != null)
            {
                Logger.LogError("RewardsManager.ProcessRequestRewards() error !!! ");
                www.Dispose();
                yield break;
            }

            string jsonData = www.text;
            Debug.LogWarning (jsonData);

            // A top-level JSON object rather than an array yields null and falls through to the
            // "Analytical data failed" log.
            var responseList = MiniJSON.Json.Deserialize(jsonData) as List<object>;
            if (responseList != null)
            {
                for (int i = 0; i < responseList.Count; i++)
                {
                    var jsonObjects = responseList[i] as Dictionary<string, object>;
                    if (jsonObjects != null)
                    {
                        string noticeId =  string.Empty;
                        // Elements without a string "Id" are skipped entirely.
                        if (MiniJSON.Util.ParseString (jsonObjects, "Id", ref noticeId))
                        {
							RewardsData noticeAFData = RewardsManager.instance.AddRewardsData (noticeId);

							if (noticeAFData != null)
                            {
								string title = string.Empty;
								// A missing Title or Contents leaves the earlier value of a reused
								// record in place.
								if (MiniJSON.Util.ParseString (jsonObjects, "Title", ref title) )
								{
									noticeAFData.title = title;
								} 

								string contents = string.Empty;
								if (MiniJSON.Util.ParseString (jsonObjects, "Contents", ref contents))
								{
									noticeAFData.content = contents;
								}
                                // With three elements this fires at i == 2. If that last element
                                // has no Id, no dialog opens for the whole response.
                                if ((responseList.Count - 1) == i)
                                {
									UIDlgNoticeAFContentDialog Dialog = PopStarArcade.UIManager.instance.OpenDialog<UIDlgNoticeAFContentDialog> (DialogType.NoticeAFContent);
									if (Dialog != null)
										rewardsContent.Invoke (noticeAFData);
								}
							}
                            else
                            {
                                Logger.LogError ("解析登陆后通知错误 !!!");
                            }

                        }
                        
					}
				}
			}
            else
            {
                Logger.LogError("ProcessRequestRewards() Analytical data failed !!!");
            }
            
			www.Dispose();
		}






		/// <summary>
		/// 领取各种奖励
		/// </summary>
		public void RewardsTest ()
        {
			for (int i = 0; i < 7; i++)
            {
				// Even slots (0, 2, 4, 6) get the diamond icon and odd slots get the heart icon.
				rewardsTypeNum [i] = i % 2;
				if (rewardsTypeNum [i] == 0)
                {
					rewardsType [i] = colorDiamond;
				}
                else
                {
					rewardsType [i] = colorHeart;
				}
				// The integer overload excludes the upper bound, so amounts fall between 10 and
				// 99.
				rewardsNum [i] = Random.Range (10, 100);
			}
			isActive = true;
			if (isActive)
            {
				OpenRewardsDialog ();
			}
		}

		void OpenRewardsDialog ()
        {
			// Prefers the UI manager's root and searches the scene only when no manager instance
			// exists.
			UIRoot uiRoot = null;
			if (NorneFen.UI.UIManager.instance) {
				uiRoot = NorneFen.UI.UIManager.instance.uiRoot;
			} else {
				uiRoot = Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
			}
			GameObject go = Instantiate(prefab) as GameObject;
			if (go)
            {
				// Without a RewardsChanged component the panel is still parented below, just left
				// unfilled.
				RewardsChanged Rewards = go.GetComponent<RewardsChanged> ();
				if (Rewards)
                {
					for (int i = 0; i < 7; i++)
                    {
						Rewards.itemRewards [i].heartOrDiamond.spriteName = rewardsType [i];
						Rewards.itemRewards [i].labelNum.text = rewardsNum [i].ToString();
					}
					Rewards.rewardNum = totalNmu;
					Rewards.StartTest ();
				}


				// The prefab's local position, rotation and scale are copied after reparenting, so
				// the panel keeps its authored layout under the UI root.
				go.transform.parent = uiRoot.transform;
				go.transform.localPosition = prefab.transform.localPosition;
				go.transform.localRotation = prefab.transform.localRotation;
				go.transform.localScale = prefab.transform.localScale;

			}
		}
	}
}

/*
 * Offers to continue a failed stage by resurrection, paid from a held item, with coins or, when
 * offline, through a video screen. Start fills the text with the resurrection price in coins. When
 * online, Retry first waits for a diamond count check. DoRetry then uses a held resurrection item,
 * else buys one with coins, else opens the coin purchase dialog. Closing asks for confirmation,
 * and cancelling that falls back to a retry. Each resurrection goes through
 * StageLogic.OnUseRetryItem and is logged when it succeeds.
 */
using NorneFen;

using System.Collections;
using NorneFen.Network;
using NorneFen.UI;
using UnityEngine;
using NorneFen.FX;


namespace PopStarArcade
{
    public class UIDlgResurrection : UIDlgCommon
    {
        public GameObject resurrectionUI;
        public UILabel labelCoin;


        protected override void Start()
        {
            base .Start();
            StartCoroutine(ProcessResult());
        }

        IEnumerator ProcessResult()
        {
            string androidOrIOS = "Dialog/Resurrect/ContentAndroid";

            if (labelText)
            {
                // Single games use the Android text key and other game types use the SNS key. Both
                // are formatted with the item's coin price as {0}.
                labelText.text = string.Format(LocalizationManager.instance.Get((GameManager.instance.gameType == GameType.Single) ? androidOrIOS : "Dialog/Resurrect/ContentSNS"), ItemManager.instance.resurrectItem.itemTemplate.coins.ToString());
            }

            if (labelCoin)
            {
                labelCoin.text = ItemManager.instance.resurrectItem.itemTemplate.coins.ToString();
            }

            yield break;
        }

        public virtual void OnClickClose()
        {
            UIDlgExitGame dlg = UIManager.instance.OpenDialog<UIDlgExitGame>(DialogType.ExitGame);
            dlg.text = "Dialog/ExitGame/Content";

            // OK on the exit dialog closes every dialog. Cancel closes only the exit dialog and
            // starts a retry.
            dlg.buttonOK.onClick.Add(OnClickExitOK);
            dlg.buttonCancel.onClick.Add(OnClickExitCancel);
        }

        private void OnClickExitOK(UIDialogBase dlg, object arg)
        {
            UIManager.instance.CloseAllDialogs();
        }

        private void OnClickExitCancel(UIDialogBase dlg, object arg)
        {
            dlg.CloseDialog();
            OnClickRetry();
        }

        public virtual void OnClickRetry()
        {
            // When online, the retry waits for the diamond count response. When offline, it
            // proceeds at once.
            if (LoginManager.instance.isOnline)
            {
                PHDiamondCount.instance.RequestDiamondCount(0, OnResponseDiamondCount);
            }
            else
            {
                DoRetry();
            }
        }

        public void OnClickVideo()
        {
            if (LoginManager.instance.isOnline)
            {//连线
                Debug.LogWarning("连线观看广告视频");
                Debug.LogWarning("没有可观看的广告，无法免费复活");
                // When online, the video UI opens with isOnlineOrVideo false and no resurrection
                // happens here.
                GameObject video = OpenVideoDlg(resurrectionUI);
                video.GetComponent<ResurrectionUI>().isOnlineOrVideo = false;
            }
            else
            {//未连线
                Debug.LogWarning("网络不给力，请检查网络状况后观看视频，继续通关");
                // When offline, the video UI opens with isOnlineOrVideo true and the stage is
                // resurrected for free right away.
                GameObject video = OpenVideoDlg(resurrectionUI);
                if (video)
                    video.GetComponent<ResurrectionUI>().isOnlineOrVideo = true;

                DoFreeRetory();
            }

        }

        private GameObject OpenVideoDlg(GameObject prefab)
        {
            UIRoot _uiRoot = null;
            // Falls back to a UIRoot found in the scene when UIManager is absent.
            if (UIManager.instance) _uiRoot = UIManager.instance.uiRoot;
            else _uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;

            GameObject gameObject = Object.Instantiate(prefab);
            gameObject.transform.parent = _uiRoot.transform;
            // Local position, rotation and scale are copied after reparenting, so the instance
            // keeps the prefab's layout under the UI root.
            gameObject.transform.localPosition = prefab.transform.localPosition;
            gameObject.transform.localRotation = prefab.transform.localRotation;
            gameObject.transform.localScale = prefab.transform.localScale;
            return gameObject;

        }

        void DoFreeRetory()
        {
            ItemInstance itemInstance = ItemManager.instance.resurrectItem.itemInstance;
            ItemTemplate itemTemplate = ItemManager.instance.resurrectItem.itemTemplate;

            //直接复活

            UIManager.instance.CloseAllDialogs();

            // The free path spends no item and no coins, and the log reports a remaining count of
            // 0.
            if (StageLogic.instance.OnUseRetryItem(null))
            {
                NorneFen.Network.PHLogCount.instance.RequestLogCount("Item_Resurrect_Name", "UseItem", "FromDialog", 1, 0);
            }
            AlvaraHelper.U3DEventCount("玩家观看视频次数并复活的次数");

        }

        private void OnResponseDiamondCount(DiamondCountRequest request, DiamondCountResponse response)
        {
            if (response.errorCode == DiamondCountResponse.ErrorCode.Success)
            {
                DoRetry();
            }
            else
            {
                UIDlgCommon dlg = UIManager.instance.OpenErrorDialog();
                dlg.title = "Dialog/Error/CheckDiamond/Title";
                dlg.text = "Dialog/Error/CheckDiamond/Content";
            }
        }

        private void DoRetry()
        {
            // Set before any branch is chosen, including the one that only opens the purchase
            // dialog.
            StageLogic.instance.isGameResult = true;
            ItemInstance itemInstance = ItemManager.instance.resurrectItem.itemInstance;
            ItemTemplate itemTemplate = ItemManager.instance.resurrectItem.itemTemplate;
            // First choice is a held resurrection item. It is consumed only if OnUseRetryItem
            // succeeds.
            if (itemInstance.itemCount > 0)
            {
                AlvaraHelper.U3DEventCount("玩家进行复活次数");

                UIManager.instance.CloseAllDialogs();

                if (StageLogic.instance.OnUseRetryItem(null))
                {
                    itemInstance.itemCount--;
                    NorneFen.Network.PHLogCount.instance.RequestLogCount(itemTemplate.itemName, "UseItem", "FromDialog", 1, itemInstance.itemCount);

                    if (PSADataManager.instance.gameData.gameLog != null)
                    {
                        PSADataManager.instance.gameData.gameLog.resurrected += 1;
                        PSADataManager.instance.gameData.gameLog.SaveLog(true, false);
                    }
                }
            }
            else if (itemTemplate.purchaseByCoin && ItemManager.instance.coinItem.itemCount >= itemTemplate.coins)
            {
                // Second choice applies when the item may be bought with coins and the balance
                // covers its price.
                UIManager.instance.CloseAllDialogs();

                // Buys one item and then spends it. For example, 500 coins with a price of 300
                // leave 200, and the item count goes 0, 1, 0. If OnUseRetryItem fails, the bought
                // item stays held.
                ItemManager.instance.coinItem.itemCount -= itemTemplate.coins;
                itemInstance.itemCount++;

                if (StageLogic.instance.OnUseRetryItem(null))
                {
                    itemInstance.itemCount--;
                    NorneFen.Network.PHLogCount.instance.RequestLogCount(itemTemplate.itemName, "UseItem", "FromDialog", 1, itemInstance.itemCount);

                    if (PSADataManager.instance.gameData.gameLog != null)
                    {
                        PSADataManager.instance.gameData.gameLog.resurrected += 1;
                        PSADataManager.instance.gameData.gameLog.SaveLog(true, false);
                    }
                }
            }
            else
            {
                // Third choice: when neither path is possible, the coin purchase dialog opens.
                UIDlgPurchaseCoin dlg = UIManager.instance.OpenDialog<UIDlgPurchaseCoin>(DialogType.PurchaseCoin);
                dlg.onCloseDialog.Add(OnClosePurchase);
            }
            // Runs after every branch.
            AlvaraHelper.EventCount("fuhuocundang");
        }


        private void OnClosePurchase(UIDialogBase dlg)
        {
        }

        private void OnCancelBuy(UIDialogBase dlg, object arg)
        {
            Logger.Log("UIDlgResurrection.OnCancelBuy()");
        }

        private void OnBuyItem(UIDialogBase dlg, object arg, ItemSaleData saleData)
        {
            Logger.Log("UIDlgResurrection.OnBuyItem()");
            // Closes the purchase dialog before handing the sale to ItemManager.
            dlg.CloseDialog();
            ItemManager.instance.OnBuyItem(dlg, arg, saleData);
        }
    }

}

/*
 * Offers a coin purchase when coins run short. Start sets the static isGiftBag flag and reports an
 * event count, and the close button clears the flag again. Purchase picks a product id by SNS
 * type, passes it to AlvaraHelper.buyProduct, sets purchased and closes the dialog.
 */
using UnityEngine;
using System;
using NorneFen;
using NorneFen.UI;

namespace PopStarArcade
{
	public class UIDlgPurchaseCoin : UIDialogBase
	{
		[NonSerialized]
		public bool purchased;
		public UISprite spriteCoin;
		public static bool isGiftBag;

		protected override void Start ()
		{
			base.Start ();
			spriteCoin.spriteName = ItemManager.instance.coinItem.itemTemplate.iconName;
			isGiftBag=true;
			AlvaraHelper.U3DEventCount("金币不足时，弹出金币计费点次数");
		}

		public void OnClickPurchase ()
		{
			string productId = null;
			if (SNSManager.instance.snsType == "SNSQQ" || SNSManager.instance.snsType == "WeChat") {
				productId = "com.popstar2.psaitem.diamond.4";
			} else {
				productId = "com.popstar2.psaitem.coin.4";
				AlvaraHelper.U3DEventCount ("金币不足时，弹出金币计费点后点击“确定”的次数");
			}

			AlvaraHelper.buyProduct (productId);

			purchased = true;
			CloseDialog();
		}

		public void OnClickClose ()
		{
			AlvaraHelper.U3DEventCount ("金币不足时，弹出金币计费点后点击“x”的次数");
			isGiftBag = false;
		}
	}
}

/*
 * Buys a resurrection through AlvaraHelper.buyProduct. QQ and WeChat logins use the diamond
 * product, and single login uses the coin product. It then sets purchased and closes the dialog.
 */
using System;
using UnityEngine;

using NorneFen.UI;
using NorneFen.Network;

namespace PopStarArcade
{
public class UIDlgPurchaseResurrect : UIDialogBase
{
	[NonSerialized]
	public bool purchased;

	public void OnClickPurchase()
	{
		string productId = null;
			if (Title.Get.login == Title.LoginType.QQLogin || Title.Get.login == Title.LoginType.WeixinLogin) {
				productId = "com.popstar2.psaitem.diamond.4";
			}
			else if (Title.Get.login == Title.LoginType.Single) {
				productId = "com.popstar2.psaitem.coin.4";
			}

		AlvaraHelper.buyProduct (productId);
		purchased = true;

		CloseDialog();
	}
}
}

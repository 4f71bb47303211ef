/*
 * Shows one item's sale options as cloned purchase buttons and carries out the chosen sale.
 * RefreshItem reads the sale entries from the item template and clones the hidden template button
 * once per entry. AlignPurchaseButtons then stacks the clones. A click passes the entry's count
 * back, which is matched to its sale entry. That sale is paid either from the coin balance or
 * through AlvaraHelper.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using NorneFen;
using NorneFen.UI;
using NorneFen.FX;
using NorneFen.Network;
using NorneFen.SNS;

namespace PopStarArcade
{
/// <summary>
/// UI dialog for common item purchase
/// </summary>
public class UIDlgPurchaseItem : UIDlgItem
{
	public Action<UIDialogBase, object, ItemSaleData> onPurchaseItem;
	public UIDlgPurchaseButton purchaseButton;
	public UISprite spriteItem;
	/// <summary>
	/// Vertical space between stacked buttons, in the same local units as the button bounds.
	/// </summary>
	public float purchaseButtonGap = 10.0f;

	protected List<UIDlgPurchaseButton> mPurchaseButtons = new List<UIDlgPurchaseButton>();
	protected ItemSaleData[] saleData;

	protected override void Start()
	{
		base.Start();

		if (purchaseButton)
		{
			// The template button stays hidden. It is only cloned and used as the position and
			// size reference for alignment.
			purchaseButton.gameObject.SetActive(false);
		}
	}
	
	protected override void RefreshItem()
	{
		base.RefreshItem();
		
		if (!itemTemplate) return;
		
		if (spriteItem)
		{
			spriteItem.spriteName = (itemTemplate as ItemTemplate).shopIconName;
		}

		saleData = (itemTemplate as ItemTemplate).saleData;

		if (purchaseButton)
		{
			foreach (ItemSaleData sale in saleData)
			{
				AddPurchaseButton((itemTemplate as ItemTemplate).shopSmallIconName, sale.count, sale.price, sale.comment, sale.useCoin);
			}
		}
	}
	
	/// <summary>
	/// Add a purchase button to the dialog
	/// </summary>
	/// <param name="spriteName"></param>
	/// <param name="count"></param>
	/// <param name="price"></param>
	public UIDlgPurchaseButton AddPurchaseButton(string spriteName, int count, float price, string comment, bool useCoin)
	{
		UIDlgPurchaseButton button = Util.Generic.Instantiate(purchaseButton);
		button.useCoin = useCoin;
		button.spriteItem.spriteName = spriteName;
		button.spriteItem.MakePixelPerfect();
		button.count = count;
		if (useCoin)
		{
			// For coin prices, "N0" gives a whole number with group separators, for example 1500
			// becomes "1,500" under an en-US culture.
			button.price = price.ToString("N0");
		}
		else
		{
			// Prices under 10 get two spaces after the currency sign. For example, 6 gives "￥  6"
			// and 30 gives "￥30".
			if (price < 10f)
				button.price = "￥  " + price.ToString("N0");
			else 
				button.price = "￥" + price.ToString("N0");
		}
		button.comment = comment;
		// The count serves as the click argument, so sale entries with the same count cannot be
		// told apart. OnClickPurchase takes the first match.
		button.clickArg = count;
		button.onClick.Add(OnClickPurchase);

		mPurchaseButtons.Add(button);
		AlignPurchaseButtons();
		
		return button;
	}

	private void OnClickPurchase(UIDialogBase dlg, object arg)
	{
		// Unboxes the count set as clickArg in AddPurchaseButton. If no sale entry has that count,
		// nothing is bought.
		int count = (int)arg;
		
		foreach (ItemSaleData sale in saleData)
		{
			if (sale.count == count)
			{
				PurchaseSaleData(sale);
				break;
			}
		}
	}
	
	private void PurchaseSaleData(ItemSaleData sale)
	{
		// Purchase with conis
		if (sale.useCoin)
		{
			if (ItemManager.instance.coinItem.itemCount >= sale.price)
			{
				CloseDialog();
				// The price is truncated to int for the deduction. For example, a price of 120
				// with 150 coins leaves 30 coins and adds sale.count to the item.
				ItemManager.instance.coinItem.itemCount -= (int)sale.price;
				itemInstance.itemCount+= sale.count;
			}
			else
			{
				// When coins fall short, the coin purchase dialog opens instead and nothing is
				// deducted.
				ItemManager.instance.OpenPurchaseItem(ItemManager.instance.coinItem.itemInstance);
			}
		}
		// Purchase using IAP
		else
		{
			PurchaseProduct(sale.productId);
            // In the play scenes the dialog stays open after the IAP purchase starts.
            if (Application.loadedLevelName != "GamePlay" && Application.loadedLevelName != "SingleGame")
            {
                CloseDialog();
            }
		}
	}

	/// <summary>
	/// Purchase a product through IAP
	/// </summary>
	/// <param name="ProductId">Product ID</param>
	private void PurchaseProduct(string productId)
	{
		AlvaraHelper.BuyGold(productId);
	}

    private void OnResponseBillingType(BillingTypeRequest request, BillingTypeResponse response)
    {
        if (response.errorCode == BillingTypeResponse.ErrorCode.Success)
        {
            // On success, the product id from the response is bought, not one from a sale entry.
            AlvaraHelper.buyProduct(response.ProductId);
        }
        else
        {
           	UIDlgCommon dlg = UIManager.instance.OpenErrorDialog();
			dlg.title = "Dialog/Error/BillingType/Title";
			dlg.text = "Dialog/Error/BillingType/Content";
        }
    }


    public void OnClickPurchaseSNS()
    {
            PurchaseProduct(itemTemplate.productId);
            if (Application.loadedLevelName != "GamePlay" && Application.loadedLevelName != "SingleGame")
            {
                CloseDialog();
            }
    }


	/// <summary>
	/// Align purchase buttons right below the template purchase button
	/// </summary>
	public virtual void AlignPurchaseButtons()
    {
		// For example, a template height of 80 and a gap of 10 place the buttons at y, y-90 and
		// y-180.
		Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(purchaseButton.transform).size;
		Vector3 pos = purchaseButton.transform.localPosition;
		for (int i = 0; i < mPurchaseButtons.Count; i++)
		{
			mPurchaseButtons[i].transform.localPosition = pos;
			pos.y -= size.y + purchaseButtonGap;
		}
	}
}
}

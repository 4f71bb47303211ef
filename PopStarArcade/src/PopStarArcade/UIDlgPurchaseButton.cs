using UnityEngine;

using NorneFen.UI;


namespace PopStarArcade {
/// <summary>
/// One purchase row, showing either a cash price or a coin price, with an item icon, a count and a
/// note.
/// </summary>
public class UIDlgPurchaseButton : UIDialogButton
{
	public GameObject byCash;
	public GameObject byCoin;
	public UILabel[] labelPrice = new UILabel[0];
	public UISprite spriteItem;
	public UISprite spriteCoin;
	public UILabel labelCount;
	public UILabel labelComment;

	private int mCount;

	/// <summary>
	/// Set whether to use coin to buy item
	/// </summary>
	public bool useCoin
	{
		set
		{
			// The cash and coin parts are exclusive. Setting the property shows one and hides the
			// other.
			if (byCash)
			{
				byCash.SetActive(!value);
			}
			if (byCoin)
			{
				byCoin.SetActive(value);
			}
			if (spriteCoin)
			{
				spriteCoin.spriteName = ItemManager.instance.coinItem.itemTemplate.shopSmallIconName;
			}
		}
	}

	/// <summary>
	/// Get or set the number of items to buy
	/// </summary>
	public int count
	{
		get { return mCount; }
		set {
			mCount = value;
			if (labelCount)
			{
				labelCount.text = value.ToString();
			}
		}
	}

	/// <summary>
	/// Get or set the moeny price of the item
	/// </summary>
	public string price
	{
		// Every price label gets the same text, so reading the first one is enough. With no labels
		// the price reads as empty.
		get { return (labelPrice.Length > 0) ? labelPrice[0].text : string.Empty; }
		set {
			foreach (UILabel label in labelPrice)
			{
				label.text = value;
			}
		}
	}

	/// <summary>
	/// Get or set the comment/note of the item
	/// </summary>
	public string comment
	{
		get { return (labelComment) ? labelComment.text : string.Empty; }
		set { if (labelComment) labelComment.text = value; }
	}
    
    
}
}

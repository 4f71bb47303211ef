/*
 * Displays one mail and its attached item, and lets the player receive the item or delete the
 * mail. Assigning mailData rebuilds the labels and buttons through RefreshMailData. Receiving
 * sends a request through MailManager. The dialog then closes either at once, when the content has
 * no message, or when OnReceivedContent sees a successful response. That handler stays subscribed
 * from Start until OnDestroy.
 */
using UnityEngine;

using NorneFen.UI;
using NorneFen.Mail;
using NorneFen.Network;

namespace PopStarArcade
{
public class UIDlgReadMail : UIDlgCommon
{
	public UILabel labelSender;
	public UILabel labelMessage;
	public UISprite spriteItem;
	public UILabel labelItemCount;
	public GameObject objectItem;
	public GameObject receivedItem;
	public UICloneTween itemTween;
	public bool test = false;
	
	private MailData mMailData;
	private ItemTemplate mItemTemplate;
	private int mItemCount = 1;
	
	public MailData mailData
	{
		get { return mMailData; }
		set
		{
			mMailData = value;
			RefreshMailData();
		}
	}
	
	public string sender
	{
		get { return (labelSender) ? labelSender.text : string.Empty; }
		set { if (labelSender) labelSender.text = value; }
	}
	
	public string message
	{
		get { return (labelMessage) ? labelMessage.text : string.Empty; }
		set { if (labelMessage) labelMessage.text = value; }
	}
	
	public ItemTemplate itemTemplate
	{
		get { return mItemTemplate; }
		set
		{
			mItemTemplate = value;
			if (spriteItem)
			{
				// A null template hides the item area. objectItem is only touched when spriteItem
				// is set.
				if (mItemTemplate)
				{
					objectItem.SetActive(true);
					spriteItem.spriteName = mItemTemplate.shopSmallIconName;
				}
				else
				{
					objectItem.SetActive(false);
				}
			}
		}
	}

	public int itemCount
	{
		get { return mItemCount; }
		set
		{
			// The label is refreshed before the equality check, so it updates even when the value
			// is unchanged.
			if (labelItemCount)
			{
				labelItemCount.text = value.ToString();
			}
			if (mItemCount == value) return;
			mItemCount = value;
		}
	}
	
	protected override void Start()
	{
		base.Start();
		
		MailManager.instance.onReceiveContent.Add(OnReceivedContent);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (MailManager.instance)
		{
			MailManager.instance.onReceiveContent.Remove(OnReceivedContent);		
		}
	}
	
	protected virtual void Update()
	{
	}
	
	private void RefreshMailData()
	{
		// Clearing first keeps buttons from piling up when mailData is assigned more than once.
		ClearButtons();
		
		if (mailData == null) return;
		
		sender = mailData.sender.name;

		MailContentItem itemContent = mailData.content as MailContentItem;
		if (itemContent != null)
		{
			message = itemContent.message;
			itemTemplate = itemContent.itemTemplate as ItemTemplate;
			itemCount = itemContent.itemCount;
		}
		else
		{
			message = string.Empty;
			itemTemplate = null;
		}
		if (objectItem)
		{
			// Shows the item area only when a template is set, through Unity's object-to-bool
			// conversion.
			objectItem.SetActive(itemTemplate);
		}

		AddLabelButton("Button/Close", true, CloseDialog);

		// Receive is offered only for an attached item that is receivable and not yet received.
		// Otherwise the mail can only be deleted.
		if (itemTemplate && mailData.status != MailStatus.ContentReceived && mailData.content.receivable)
		{
			UIDialogButton button = AddLabelButton("Button/Receive", false, OnReceiveContent);
		}
		else
		{
			AddLabelButton("Button/Delete", true, OnDeleteMail);
		}

		if (receivedItem)
		{
			receivedItem.SetActive(mailData.status == MailStatus.ContentReceived);
		}
	}		
	
	public void OnDeleteMail(UIDialogBase dlg, object arg)
	{
		MailManager.instance.DeleteMail(mailData.guid, true);
	}

	public void CloseDialog(UIDialogBase dlg, object arg)
	{
		CloseDialog();
	}
	
	public void OnReceiveContent(UIDialogBase dlg, object arg)
	{
		// Repeats the button conditions, so a click that arrives after the status changed does
		// nothing.
		if (mailData == null || mailData.status == MailStatus.ContentReceived || !mailData.content.receivable) return;

		// Without a message, the dialog closes before the receive request is sent.
		if (!mailData.content.hasMessage) CloseDialog();
		
		MailManager.instance.ReceiveContent(mailData.guid, true);

		if (itemTween)
		{
            // The tween count is capped at 20. For example, 50 items animate as 20.
            itemTween.Play(Mathf.Min(20, itemCount));
		}
	}
	
	private void OnReceivedContent(MailStatusRequest request, MailStatusResponse response)
	{
		// Any nonzero error code leaves the dialog open.
		if (response.errorCode == 0)
		{
			CloseDialog();
		}
	}  
}
}

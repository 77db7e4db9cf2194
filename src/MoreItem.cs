/*
 * A pooled list entry that shows a MoreItemInfo title. When its button is clicked, it sends the
 * info's onClicked message to the listener object given in Initialise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreItem : PoolObject
{

	public FontSelector txtTitle;
	public UI_Button btnItem;

	public Image imgIcon;

	private GameObject listener;
	
	public MoreItemInfo itemInfo
	{
		get;
		set;
	}

	public int index
	{
		get;
		set;
	}


	
	void Start()
	{	
	}
	
	public void Initialise(GameObject listener, int index, MoreItemInfo itemInfo)
	{
		this.listener = listener;
		this.index = index;
		this.itemInfo = itemInfo;

		txtTitle.SetText(itemInfo.title);

		if(imgIcon != null)
		{
			// IconType.Max is the value MoreItemInfo falls back to when the icon name can't be
			// parsed, and here it clears the sprite.
			if(itemInfo.iconType == IconType.Max)
			{
				imgIcon.sprite = null;
			}
			
		}

		
		btnItem.AddEventListener(gameObject, "onItemClicked", "onSelectionChanged");
	}
	
	public void Modify(MoreItemInfo itemInfo)
	{
		this.itemInfo = itemInfo;
		txtTitle.SetText(itemInfo.title, true);
		
	}
	
	protected virtual void onItemClicked()
	{
		if(listener)
		{
			// With DontRequireReceiver, a listener that has no matching method is ignored instead
			// of raising an error.
			listener.SendMessage(itemInfo.onClicked, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
}

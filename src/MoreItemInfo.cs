/*
 * Describes one entry for MoreItem: a title, the message name sent on click, and an icon type and
 * colour. It is built either directly or from a Hashtable.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using AldaRex;

public class MoreItemInfo
{
	public string title;
	public string onClicked;
	public IconType iconType;
	public Color iconColor;

	public MoreItemInfo(string title, IconType iconType, Color iconColor, string callbackMessage = "onClicked")
	{
		this.title = title;

		this.iconType = iconType;
		this.iconColor = iconColor;

		this.onClicked = callbackMessage;
	}

	public MoreItemInfo( Hashtable data)
	{
		SetData(data);
	}
	
	public void SetData(Hashtable data)
	{
		title =  PR_Utility.ParseString( data, "title" );
		onClicked =  PR_Utility.ParseString( data, "onClicked" );
		
		
		try{
			// Parsing ignores case. Any exception, such as a missing or unknown icon name, leaves
			// iconType at IconType.Max.
			iconType = (IconType)Enum.Parse( typeof(IconType), PR_Utility.ParseString( data, "icon" ), true ) ;
		}catch(Exception){
			
			iconType = IconType.Max;
			
		}
		
		
	}
}

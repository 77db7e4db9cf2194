/*
 * A button that shows one of two icons for a breaker and keeps the breaker's state in
 * PlayerProfile. At start and on pointer exit it reads the saved state for its itemType. When
 * isButton is set, a click flips the state, saves it and asks ElectricPanelMenu to check the
 * wiring. When isDragger is set, hovering enlarges the button slightly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Timers;

[RequireComponent (typeof(Button))]
public class OnOffButton : UI_Button, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler {

	public Image imgIconOff;
	public Image imgIconOn;

	public ElectricalPanelItemType itemType;
	
	public bool isButton;
	public bool isDragger;

	private bool bOn;

	private bool bSelected;

	private bool bItemPut;
	
	private Vector3 origScale;

	
	protected override void Started()
	{
		base.Started();

		origScale = transform.localScale;


		// Item types other than the three breakers keep bOn at its current value.
		switch(itemType)
		{
		case ElectricalPanelItemType.Breaker_Blue:
			bOn = PlayerProfile.BreakerBlueOn;
			break;
		case ElectricalPanelItemType.Breaker_Brown:
			bOn = PlayerProfile.BreakerBrownOn;
			break;
		case ElectricalPanelItemType.Breaker_Orange:
			bOn = PlayerProfile.BreakerOrangeOn;
			break;
		}	

		SetOnOff(bOn);
	}
	
	protected override void onClicked()
	{
		if(isButton)
		{
			bOn = !bOn;
			
			SetOnOff(bOn);
			
			switch(itemType)
			{
			case ElectricalPanelItemType.Breaker_Blue:
				PlayerProfile.BreakerBlueOn = bOn;
				break;
			case ElectricalPanelItemType.Breaker_Brown:
				PlayerProfile.BreakerBrownOn = bOn;
				break;
			case ElectricalPanelItemType.Breaker_Orange:
				PlayerProfile.BreakerOrangeOn = bOn;
				break;
			}
			
			// The profile is written before this call, so the wiring check sees the new state.
			ElectricPanelMenu.instance.CheckWiringStatus();
			
			
		}
	}


	
	public void OnPointerEnter( PointerEventData eventData )
	{
		if(!isDragger)
		{
			return;
		}

		// Example: an original scale of (1,1,1) grows to (1.05,1.05,1.05) over 0.1 seconds.
		Vector3 hoverScale = origScale * 1.05f;

		LeanTween.scale(gameObject, hoverScale, 0.1f);

		bSelected = true;
	}
	
	public void OnPointerExit( PointerEventData eventData )
	{
		if(!isDragger)
		{
			return;
		}

		LeanTween.scale(gameObject, origScale, 0.1f);

		CheckStatus();
	}

	private void CheckStatus()
	{
		
		// Types other than the three breakers fall through with false and show the off icon.
		bool val = false;
		
		switch(itemType)
		{
		case ElectricalPanelItemType.Breaker_Blue:
			val = PlayerProfile.BreakerBlueOn;
			break;
		case ElectricalPanelItemType.Breaker_Brown:
			val = PlayerProfile.BreakerBrownOn;
			break;
		case ElectricalPanelItemType.Breaker_Orange:
			val = PlayerProfile.BreakerOrangeOn;
			break;
		}
		
		SetOnOff(val);
		
	}

	public void SetOnOff(bool val)
	{
		bOn = val;
		
		if(val)
		{
			imgIconOff.enabled = false;
			imgIconOn.enabled = true;
		}
		else
		{
			imgIconOff.enabled = true;
			imgIconOn.enabled = false;
		}
	}
	
}

/*
 * HUDBox subtype whose Started only calls the base, adding no behaviour.
 */
using UnityEngine;

public class TelephoneListBox : HUDBox
{
	protected override void Started()
	{
		base.Started();
	}
}

/*
 * Builds the contact list once in Started. It decodes the configured JSON text as an array of
 * objects and spawns one list item per entry under parentTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TelephoneListMenu : Menu 
{
	public TextAsset configTelephoneList;

	public RectTransform parentTransform;

	protected override void Started()
	{
		base.Started();

		SetupList();
	}

	void SetupList()
	{
		ArrayList listTelephoneContact = (ArrayList)MiniJSON.jsonDecode(configTelephoneList.text);

		int count = 1;
		foreach(Hashtable item in listTelephoneContact)
		{
			TelephoneContact part = new TelephoneContact(item);
			TelephoneContactItem itemContact = SpawnManager.instance.SpawnTelephoneContactItem(Vector3.zero);
			// Items are numbered from 1 in file order. After parenting, each item is reset to the
			// parent's origin at unit scale.
			itemContact.Initialise(count.ToString(), part.Name, part.ContactNo);
			itemContact.transform.SetParent(parentTransform);
			itemContact.transform.localPosition 	= Vector3.zero;
			itemContact.transform.localScale 		= new Vector3(1f, 1f, 1f);
			itemContact.transform.rotation 			= Quaternion.identity;

			count++;
		}
	}

	protected override void onBack()
	{
		DestroyMenu();
	}
}

/*
 * Holds one phone contact's ID, name and number; the Hashtable constructor reads each through
 * PR_Utility.ParseString under a key of the same name.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class TelephoneContact {
	public string ID { get; set; }
	public string Name { get; set; }
	public string ContactNo { get; set; }

	
	public TelephoneContact() {
	}
	
	
	public TelephoneContact(System.Collections.Hashtable data) {
		SetData(data);
	}
	
	private void SetData(System.Collections.Hashtable data) {
		ID = PR_Utility.ParseString(data, "ID");
		Name = PR_Utility.ParseString(data, "Name");
		ContactNo = PR_Utility.ParseString(data, "ContactNo");
	}
	
}

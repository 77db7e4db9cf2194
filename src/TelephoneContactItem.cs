/*
 * Shows a contact row by writing the number, name and contact number strings into three
 * FontSelector texts, each with ELanguage.None.
 */
using UnityEngine;

public class TelephoneContactItem : MonoBehaviour {
	public FontSelector	txtNo;
	public FontSelector	txtName;
	public FontSelector	txtContactNumber;

	public void Initialise(string strNo, string strName, string strContactNum) {
		txtNo.SetText(strNo, false, ELanguage.None);
		txtName.SetText(strName, false, ELanguage.None);
		txtContactNumber.SetText(strContactNum, false, ELanguage.None);
	}

}

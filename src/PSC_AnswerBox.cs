/*
 * Unity component that carries one public integer index per instance.
 */
using UnityEngine;

public class PSC_AnswerBox : MonoBehaviour 
{
	/// <summary>
	/// Defaults to 0 unless set in the inspector or by other code.
	/// </summary>
	public int index;
}

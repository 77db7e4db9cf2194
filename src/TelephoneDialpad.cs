/*
 * Declares an empty HUDBox subtype, so all behaviour comes from HUDBox.
 */
using UnityEngine;

public class TelephoneDialpad : HUDBox
{
}

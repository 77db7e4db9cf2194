using UnityEngine;
using UnityEngine.UI;

public static class ToggleGroupExtension
{
	/// <summary>
	/// The toggle of the group that is on, or null when none is.
	/// </summary>
	public static Toggle GetActive(this ToggleGroup group)
	{
		foreach (Toggle toggle in Object.FindObjectsOfType<Toggle>())
		{
			if (toggle.group == group && toggle.isOn)
			{
				return toggle;
			}
		}
		return null;
	}
}

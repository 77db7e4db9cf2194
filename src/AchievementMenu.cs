/*
 * Declares an empty Menu subclass with a constructor that does nothing.
 */
using UnityEngine;

public class AchievementMenu : Menu {
	
	public AchievementMenu() {
	}
}

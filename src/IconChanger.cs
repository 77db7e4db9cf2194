/*
 * Sets an icon's sprite from saved progress according to its type. BallastTank shows sprite02 once
 * the tank is opened, and GangwayNet shows sprite02 while the net is not fixed. Other types leave
 * the sprite unchanged. The OnIconChanged bool is ignored and only triggers a re-read, and Start
 * runs that re-read once.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconChanger : MonoBehaviour {

	public IconChangerType type;

	public Image imgIcon;

	public Sprite sprite01;
	public Sprite sprite02;

	// Use this for initialization
	void Start () {
		OnIconChanged (true);
	}

	void OnEnable() {
		Messenger<bool>.AddListener("OnIconChanged", OnIconChanged);
	}
	
	void OnDisable() {
		Messenger<bool>.RemoveListener("OnIconChanged", OnIconChanged);
	}

	private void OnIconChanged(bool val)
	{
		switch (type)
		{
		case IconChangerType.BallastTank:
			if (PlayerProfile.BallastTankOpened)
			{
				imgIcon.sprite = sprite02;
			}
			else
			{
				imgIcon.sprite = sprite01;
			}
			break;
		case IconChangerType.GangwayNet:
			if (!PlayerProfile.GangwayNetFixed)
			{
				imgIcon.sprite = sprite02;
			}
			else
			{
				imgIcon.sprite = sprite01;
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}

/*
 * Wiring puzzle menu, a lazily found singleton holding four wire flags that Started seeds from the
 * saved profile. ConnectWire marks one wire and then calls CheckWiringStatus. That check succeeds
 * only when all four wires are connected and the profile reports all three breakers and all three
 * fuses on. On success it hides the menu, shows a dialog, saves the panel as fixed and asks the
 * panel cover to refresh. ShowElectricFailed plays two spark effects at the given points.
 */
using UnityEngine;

public class ElectricPanelMenu : Menu 
{
	private static ElectricPanelMenu s_Instance = null;
	public static ElectricPanelMenu instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(ElectricPanelMenu)) as ElectricPanelMenu;
				if (s_Instance == null)					
					Debug.Log("Could not locate an ElectricPanelMenu object. \n You have to have exactly one ElectricPanelMenu in the scene.");
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

	public ParticleSystem particleElectric01;
	public ParticleSystem particleElectric02;

	public bool bBlueWireConnected 	= false;
	public bool bRedWireConnected 	= false;
	public bool bYellowWireConnected = false;
	public bool bWhiteWireConnected = false;

	protected override void Started()
	{
		base.Started();

		bBlueWireConnected 		= PlayerProfile.WireBlue;
		bRedWireConnected 		= PlayerProfile.WireRed;
		bYellowWireConnected 	= PlayerProfile.WireYellow;
		bWhiteWireConnected 	= PlayerProfile.WireGreen;
	}

	public override void SetupMenu()
	{
		base.SetupMenu();	
	}

	public void ShowElectricFailed(Vector3 posA, Vector3 posB)
	{
		particleElectric01.transform.position = posA;
		particleElectric02.transform.position = posB;

		particleElectric01.Play();
		particleElectric02.Play();
	}

	public void ConnectWire(WireType type)
	{
		// A WireType value not listed here sets no flag but still runs the status check.
		switch(type)
		{
			case WireType.Blue:
				bBlueWireConnected 		= true;
				break;
			case WireType.Red:
				bRedWireConnected 		= true;
				break;
			case WireType.Yellow:
				bYellowWireConnected 	= true;
				break;
			case WireType.White:
				bWhiteWireConnected 	= true;
				break;
		}

		CheckWiringStatus();
	}

	public void CheckWiringStatus()
	{
		// Any single false condition leaves the menu open with no feedback; for example, all four
		// wires connected but FuseBig02On false does nothing.
		if(	bBlueWireConnected && bRedWireConnected &&
			bYellowWireConnected && bWhiteWireConnected &&
			PlayerProfile.BreakerBlueOn && PlayerProfile.BreakerBrownOn && PlayerProfile.BreakerOrangeOn &&
			PlayerProfile.FuseSmallOn && PlayerProfile.FuseBig01On && PlayerProfile.FuseBig02On)
		{
			Hide();

			string scoreText = Localisation.instance.GetText("ID_AllWires_Connected");
			string[] contents = {scoreText};
			DialogBox_Cabin.instance.ShowWithTexts(contents, 0.25f, ExpressionType.Ricky_Happy, false, null, true);

			PlayerProfile.ElectricPanelFixed 	= true;
			ElectricPanelCover.instance.CheckPanelStatus();
		}
	}

	protected override void onBack()
	{
		IngameMenuManager.instance.DestroyBox();
		Deactivate();
	}
}

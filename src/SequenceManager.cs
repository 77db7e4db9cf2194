/*
 * Plays scripted Flux sequences on request, grouped by level. Each level has its own enum and
 * PlaySequence overload, so passing SequenceScene006Type.GoToLvl01 makes overload resolution pick
 * the level 006 method, whose switch calls Play on the matching Inspector-assigned field. An enum
 * value without a case plays nothing. Other code reaches the component through a lazily cached
 * static instance.
 */
using UnityEngine;

public class SequenceManager : MonoBehaviour {

	/// <summary>
	/// Sequence assets set in the Inspector, named by level and action; each of these fields is
	/// played by exactly one case below.
	/// </summary>
	public Flux.FSequence Lvl001_OpenCabinDoor;
	public Flux.FSequence Lvl001_CallElectrician;
	public Flux.FSequence Lvl002_GoBackToCabin;
	public Flux.FSequence Lvl002_GoToStoreRoom;
	public Flux.FSequence Lvl002_GotoMusterStation;
	public Flux.FSequence Lvl002_CallElevator;
	public Flux.FSequence Lvl002_GoDownBrokenElevator;
	public Flux.FSequence Lvl003_GoBackToAlleyway;
	public Flux.FSequence Lvl004_GoBackToAlleyway;
	public Flux.FSequence Lvl004_GotoLifeboatStation;
	public Flux.FSequence Lvl005_GoBackToMusterStation;
	public Flux.FSequence Lvl005_StartDrill;
	public Flux.FSequence Lvl006_GoBackToAlleywayLvl00;
	public Flux.FSequence Lvl006_GoBackToAlleywayLvl01;
	public Flux.FSequence Lvl006_GoBackToAlleywayLvl02;
	public Flux.FSequence Lvl006_GoToLvl00;
	public Flux.FSequence Lvl006_GoToLvl01;
	public Flux.FSequence Lvl006_GoToLvl02;
	public Flux.FSequence Lvl006_AlarmAndDead;
	public Flux.FSequence Lvl007_CallElevator;
	public Flux.FSequence Lvl007_GoToLvl03;
	public Flux.FSequence Lvl007_GoDownStairs;
	public Flux.FSequence Lvl007_UseFireExtinguisher;
	public Flux.FSequence Lvl008_GoBacktoLvl02;
	public Flux.FSequence Lvl008_GoToMasterCabin;
	public Flux.FSequence Lvl009_GoBacktoLvl03;
	public Flux.FSequence Lvl010_CallElevator;
	public Flux.FSequence Lvl010_GoToEngineRoom;
	public Flux.FSequence Lvl010_GoToFreezerRoom;
	public Flux.FSequence Lvl010_GoToMainDeck;
	public Flux.FSequence Lvl011_GoBackToAlleyway;
	public Flux.FSequence Lvl011_GoToControlRoom;
	public Flux.FSequence Lvl011_PlayerGoToPlatform;
	public Flux.FSequence Lvl012_GoBackToEngineRoom;
	public Flux.FSequence Lvl012_EnterControlPanel;
	public Flux.FSequence Lvl013_GoBackToAlleyway;
	public Flux.FSequence Lvl014_GoToBallastTank;
	public Flux.FSequence Lvl015_GoBackToAlleyway;
	public Flux.FSequence Lvl016_GoBackToAftDeck;

	/// <summary>
	/// Cached reference, filled on first access to instance and cleared on quit.
	/// </summary>
	private static SequenceManager s_Instance = null;
	/// <summary>
	/// Finds and caches the scene's SequenceManager on first use. When none is found it logs a
	/// message and returns null, and the search repeats on later accesses.
	/// </summary>
	public static SequenceManager instance {
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = GameObject.FindObjectOfType (typeof(SequenceManager)) as SequenceManager;
				
				if (s_Instance == null) {
					Debug.Log("Could not locate an SequenceManager object. \n You have to have exactly one SequenceManager in the scene.");
				}
			}
			return s_Instance;
		}
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit () {
		s_Instance = null;
	}

	/// <summary>
	/// Level 001 dispatch. When GlobalVariables.bShowDebug is on, the log prints the enum name, for
	/// example "Playing Sequence OpenCabinDoor For Level 001".
	/// </summary>
	public void PlaySequence(SequenceScene001Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 001");

		switch ( type )
		{
		// Each case needs its field assigned in the Inspector, because Play is called on the field
		// as it stands.
		case SequenceScene001Type.OpenCabinDoor: Lvl001_OpenCabinDoor.Play(); break;
		case SequenceScene001Type.CallElectrician: Lvl001_CallElectrician.Play(); break;
		}
	}

	/// <summary>
	/// Level 002 has five sequences, the most after level 006.
	/// </summary>
	public void PlaySequence(SequenceScene002Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 002");

		switch ( type )
		{
		case SequenceScene002Type.GoBackToCabin: Lvl002_GoBackToCabin.Play(); break;
		case SequenceScene002Type.GoToStoreRoom: Lvl002_GoToStoreRoom.Play(); break;
		case SequenceScene002Type.GotoMusterStation: Lvl002_GotoMusterStation.Play(); break;
		case SequenceScene002Type.CallElevator: Lvl002_CallElevator.Play(); break;
		case SequenceScene002Type.GoDownBrokenElevator: Lvl002_GoDownBrokenElevator.Play(); break;
		}
	}

	/// <summary>
	/// Even the single-case overloads use a switch, so a value without a case simply plays nothing.
	/// </summary>
	public void PlaySequence(SequenceScene003Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 003");

		switch ( type )
		{
		case SequenceScene003Type.GoBackToAlleyway: Lvl003_GoBackToAlleyway.Play(); break;
		}
	}

	/// <summary>
	/// Two destinations for level 004: back to the alleyway or on to the lifeboat station.
	/// </summary>
	public void PlaySequence(SequenceScene004Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 004");

		switch ( type )
		{
		case SequenceScene004Type.GoBackToAlleyway: Lvl004_GoBackToAlleyway.Play(); break;
		case SequenceScene004Type.GotoLifeboatStation: Lvl004_GotoLifeboatStation.Play(); break;
		}
	}

	/// <summary>
	/// Level 005 either returns to the muster station or starts the drill.
	/// </summary>
	public void PlaySequence(SequenceScene005Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 005");

		switch ( type )
		{
		case SequenceScene005Type.GoBackToMusterStation: Lvl005_GoBackToMusterStation.Play(); break;
		case SequenceScene005Type.StartDrill: Lvl005_StartDrill.Play(); break;
		}
	}

	/// <summary>
	/// Level 006 has seven cases, the most of any level: going to and back from three floors, plus
	/// AlarmAndDead.
	/// </summary>
	public void PlaySequence(SequenceScene006Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 006");

		switch ( type )
		{
		case SequenceScene006Type.GoBackToAlleywayLvl00: Lvl006_GoBackToAlleywayLvl00.Play(); break;
		case SequenceScene006Type.GoBackToAlleywayLvl01: Lvl006_GoBackToAlleywayLvl01.Play(); break;
		case SequenceScene006Type.GoBackToAlleywayLvl02: Lvl006_GoBackToAlleywayLvl02.Play(); break;
		case SequenceScene006Type.GoToLvl00: Lvl006_GoToLvl00.Play(); break;
		case SequenceScene006Type.GoToLvl01: Lvl006_GoToLvl01.Play(); break;
		case SequenceScene006Type.GoToLvl02: Lvl006_GoToLvl02.Play(); break;
		case SequenceScene006Type.AlarmAndDead: Lvl006_AlarmAndDead.Play(); break;
		}
	}

	/// <summary>
	/// Levels 002, 007 and 010 each define CallElevator in their own enum, so the overload chosen
	/// decides which of the three sequences plays.
	/// </summary>
	public void PlaySequence(SequenceScene007Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 007");

		switch ( type )
		{
		case SequenceScene007Type.CallElevator: Lvl007_CallElevator.Play(); break;
		case SequenceScene007Type.GoToLvl03: Lvl007_GoToLvl03.Play(); break;
		case SequenceScene007Type.GoDownStairs: Lvl007_GoDownStairs.Play(); break;
		case SequenceScene007Type.UseFireExtinguisher: Lvl007_UseFireExtinguisher.Play(); break;
		}
	}

	/// <summary>
	/// Level 008 moves between level 02 and the master cabin.
	/// </summary>
	public void PlaySequence(SequenceScene008Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 008");

		switch ( type )
		{
		case SequenceScene008Type.GoBacktoLvl02: Lvl008_GoBacktoLvl02.Play(); break;
		case SequenceScene008Type.GoToMasterCabin: Lvl008_GoToMasterCabin.Play(); break;
		}
	}

	public void PlaySequence(SequenceScene009Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 009");

		switch ( type )
		{
		case SequenceScene009Type.GoBacktoLvl03: Lvl009_GoBacktoLvl03.Play(); break;
		}
	}

	/// <summary>
	/// Level 010 has four destinations, including the engine room, the freezer room and the main
	/// deck.
	/// </summary>
	public void PlaySequence(SequenceScene010Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 010");

		switch ( type )
		{
		case SequenceScene010Type.CallElevator: Lvl010_CallElevator.Play(); break;
		case SequenceScene010Type.GoToEngineRoom: Lvl010_GoToEngineRoom.Play(); break;
		case SequenceScene010Type.GoToFreezerRoom: Lvl010_GoToFreezerRoom.Play(); break;
		case SequenceScene010Type.GoToMainDeck: Lvl010_GoToMainDeck.Play(); break;
		}
	}

	/// <summary>
	/// Level 011 has three cases, among them moving the player to the platform.
	/// </summary>
	public void PlaySequence(SequenceScene011Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 011");

		switch ( type )
		{
		case SequenceScene011Type.GoBackToAlleyway: Lvl011_GoBackToAlleyway.Play(); break;
		case SequenceScene011Type.GoToControlRoom: Lvl011_GoToControlRoom.Play(); break;
		case SequenceScene011Type.PlayerGoToPlatform: Lvl011_PlayerGoToPlatform.Play(); break;
		}
	}

	/// <summary>
	/// Level 012 returns to the engine room or enters the control panel.
	/// </summary>
	public void PlaySequence(SequenceScene012Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 012");

		switch ( type )
		{
		case SequenceScene012Type.GoBackToEngineRoom: Lvl012_GoBackToEngineRoom.Play(); break;
		case SequenceScene012Type.EnterControlPanel: Lvl012_EnterControlPanel.Play(); break;
		}
	}

	public void PlaySequence(SequenceScene013Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 013");

		switch ( type )
		{
		case SequenceScene013Type.GoBackToAlleyway: Lvl013_GoBackToAlleyway.Play(); break;
		}
	}

	/// <summary>
	/// Level 014 has only the ballast tank entry.
	/// </summary>
	public void PlaySequence(SequenceScene014Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 014");

		switch ( type )
		{
		case SequenceScene014Type.GoToBallastTank: Lvl014_GoToBallastTank.Play(); break;
		}
	}

	public void PlaySequence(SequenceScene015Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 015");

		switch ( type )
		{
		case SequenceScene015Type.GoBackToAlleyway: Lvl015_GoBackToAlleyway.Play(); break;
		}
	}

	/// <summary>
	/// Last overload; level 016 returns to the aft deck.
	/// </summary>
	public void PlaySequence(SequenceScene016Type type)
	{
		if ( GlobalVariables.bShowDebug ) Debug.Log ("Playing Sequence " + type + " For Level 016");

		switch ( type )
		{
		case SequenceScene016Type.GoBackToAftDeck: Lvl016_GoBackToAftDeck.Play(); break;
		}
	}
}

/*
 * Drives the captain character, a lazily found singleton that sets up its Animator and swaps
 * between the resting and held whisky bottle objects. SipWaterBottle starts the wake animation at
 * once, and one second later Wokeup saves the woken state and shows the captain's dialog. Awake
 * restores the woken pose from the saved profile.
 */
using UnityEngine;

public class Captain : MonoBehaviour 
{
	public GameObject objWhiskyBottle;
	public GameObject objWhiskyOriginal;

	private Animator anim;
	private DoneHashIDs hash;


	private static Captain s_Instance = null;
	public static Captain instance
	{
		get
		{
			// Searches the scene only while nothing is cached; OnApplicationQuit clears the cache.
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(Captain)) as Captain;
				if (s_Instance == null)					
					Debug.Log("Could not locate an Captain object. \n You have to have exactly one Captain in the scene.");
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

	void Awake ()
	{
		anim = GetComponent<Animator>();
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();
		// Gives animator layer 1 full weight so its animation blends over the base layer.
		anim.SetLayerWeight(1, 1f);

		HideWhiskyBottle();

		if(PlayerProfile.CaptainWokeup)
		{
			anim.SetBool("Wokeup", true);
		}
	}

	public void ShowWhiskyBottle()
	{
		objWhiskyOriginal.SetActive(false);
		objWhiskyBottle.SetActive(true);
	}

	public void HideWhiskyBottle()
	{
		objWhiskyOriginal.SetActive(true);
		objWhiskyBottle.SetActive(false);
	}

	public void SipWaterBottle()
	{
		anim.SetBool("Wokeup", true);
		Invoke("Wokeup", 1f);
	}

	void Wokeup()
	{
		PlayerProfile.CaptainWokeup = true;

		string captainWokeup = Localisation.instance.GetText("ID_Captain_WokeUp");
		string[] content = {captainWokeup};
		DialogBox_Cabin.instance.ShowWithTexts(content, 0f, ExpressionType.Captain_Happy, false, null, true);
	}

	private void GrabWhiskyBottle()
	{
		ShowWhiskyBottle();
	}
	private void PlaceWhiskyBottle()
	{
		HideWhiskyBottle();
	}

}

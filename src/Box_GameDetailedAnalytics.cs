/*
 * Lists the player's recorded answers from PlayerProfile.DetailedAnalytics in an EnhancedScroller,
 * showing either only the wrong ones or only the right ones. Show and onChanged both rebuild _data
 * through RefreshData and then reload the scroller. The scroller reads the count and the cells
 * back through the three delegate methods.
 */
using UnityEngine;
using System.Collections;

using AldaRex;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class Box_GameDetailedAnalytics : HUDBox, IEnhancedScrollerDelegate
{
	public Transform 		parent;
	public UI_ToggleButton	toggleCorrects;
	public UI_ToggleButton	toggleWrongs;

	ArrayList 	analyticsList;

	
	#region Singleton
	private static Box_GameDetailedAnalytics s_Instance = null;


	// Game Instance Singleton
	public static Box_GameDetailedAnalytics instance
	{
		get
		{
			if (s_Instance == null)
			{
		        s_Instance =  FindObjectOfType(typeof (Box_GameDetailedAnalytics)) as Box_GameDetailedAnalytics;
				if (s_Instance == null)
		            Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
		     }
			return s_Instance;
		}
	}
	
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion
	
	protected override void Started()
	{
		// Must be set before RefreshData calls ReloadData, since the scroller gets its cell count
		// and views from this delegate.
		scroller.Delegate = this;
	}

	public override void Show()
	{
		base.Show();

		RefreshData();
	}

	void RefreshData()
	{
		if (analyticsList == null)
		{
			analyticsList = new ArrayList();
		}
		else
		{
			foreach (AnalyticsItem item in analyticsList)
			{
				item.DeSpawn();
			}
			analyticsList.Clear();
		}

		ArrayList rawList = PlayerProfile.DetailedAnalytics.toArrayList();
		// A fresh list replaces _data on every refresh, so no entry from the previous filter
		// remains.
		_data = new SmallList<AnalyticsItemData>();
		foreach (Hashtable item in rawList)
		{
			GameAnalytics entry = new GameAnalytics(item);	

			// Only the wrongs toggle is read. When it is on, only incorrect entries are kept;
			// otherwise only correct ones, so no entry appears in both views.
			if (toggleWrongs.IsOn())
			{
				if (!entry.correct)
				{
					_data.Add(new AnalyticsItemData { analytics = entry });
				}
			}
			else
			{
				if (entry.correct)
				{
					_data.Add(new AnalyticsItemData { analytics = entry });
				}
			}
		}

		scroller.ReloadData();

		// Puts the content back at the top after the reload.
		scroller.ScrollRect.content.anchoredPosition3D = new Vector3(0, 0, 0);
	}

	public void onChanged()
	{
		RefreshData();	
	}


	#region EnhancedScroller Functions
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _data.Count;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every cell is a fixed 100 units tall.
		return 100;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// The scroller hands back a recycled view of this prefab when one is free, so SetData must
		// overwrite everything the cell shows.
		AnalyticsItemCellView cellView = scroller.GetCellView(cellViewPrefab) as AnalyticsItemCellView;
		cellView.name = "Cell " + dataIndex.ToString();
		
		cellView.SetData(_data[dataIndex]);

		cellView.transform.localPosition = new Vector3(0, 0, 0);

		return cellView;
	}
	#endregion
	
	[SerializeField]
	private SmallList<AnalyticsItemData> _data;
	
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;
	public RectTransform container;
}

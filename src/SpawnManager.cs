using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns list rows and effects from their prefabs. Each prefab keeps its spawned copies; a copy
/// that was despawned (deactivated) is used again. Callers parent and place the rows themselves.
/// </summary>
public class SpawnManager : MonoBehaviour
{
	public	TelephoneContactItem	prefabTelephoneContactItem;
	public	WasteItemButton			prefabWasteItemButton;
	public	LeaderboardItem			prefabLeaderboardItem;
	public	PoolObject				prefabParticle_SteamOneTime;

	private	Dictionary<Component, List<Component>>	pools = new Dictionary<Component, List<Component>>();


	#region Singleton
	private static SpawnManager s_Instance = null;

	public static SpawnManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (SpawnManager)) as SpawnManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an SpawnManager object. \n You have to have exactly one SpawnManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public TelephoneContactItem SpawnTelephoneContactItem(Vector3 pos)
	{
		return Spawn(prefabTelephoneContactItem, pos);
	}

	public WasteItemButton SpawnWasteItemButton(Vector3 pos)
	{
		return Spawn(prefabWasteItemButton, pos);
	}

	public LeaderboardItem SpawnLeaderboardItem(Vector3 pos)
	{
		return Spawn(prefabLeaderboardItem, pos);
	}

	/// <summary>
	/// The steam puff despawns itself after life seconds.
	/// </summary>
	public PoolObject SpawnParticle_SteamOneTime(Vector3 pos, float life)
	{
		PoolObject obj = Spawn(prefabParticle_SteamOneTime, pos);
		StartCoroutine(DeSpawnAfter(obj, life));
		return obj;
	}

	IEnumerator DeSpawnAfter(PoolObject obj, float life)
	{
		yield return new WaitForSeconds(life);
		obj.DeSpawn();
	}

	/// <summary>
	/// A new copy runs its Start (and so PoolObject.Started) on the next frame, before any touch
	/// can reach it; a reused copy has run it already.
	/// </summary>
	T Spawn<T>(T prefab, Vector3 pos) where T : Component
	{
		List<Component> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<Component>();
			pools.Add(prefab, pool);
		}

		T obj = pool.Find(item => item && !item.gameObject.activeSelf) as T;
		if (obj == null)
		{
			obj = Instantiate(prefab);
			pool.Add(obj);
		}

		obj.transform.position = pos;
		obj.gameObject.SetActive(true);
		return obj;
	}
}

// Stands in for PoolManager (object pooling): the pool "ObjectPool" exists, and Despawn
// deactivates the object and takes it back out of its list, as the pool's group would.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> { { "ObjectPool", new SpawnPool() } };
}

public class SpawnPool
{
	public void Despawn(Transform instance)
	{
		instance.gameObject.SetActive(false);
		instance.SetParent(null);
	}
}

using UnityEngine;

/// <summary>
/// Base of the pooled rows and items spawned from the "ObjectPool" pool.
/// </summary>
public class PoolObject : MonoBehaviour
{
	protected virtual void Started()
	{
	}

	void Start()
	{
		Started();
	}

	/// <summary>
	/// Gives the object back to the pool.
	/// </summary>
	public virtual void DeSpawn()
	{
		PoolManager.Pools["ObjectPool"].Despawn(transform);
	}

	/// <summary>
	/// Invoked by name once a hide has finished. The hidden panel stays active, since Show does
	/// not switch it on again, so nothing more is done here.
	/// </summary>
	protected void SetUnActive()
	{
	}
}

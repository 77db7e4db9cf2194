/*
 * Each public spawn method pairs one prefab field with the container that shows its list and
 * passes both to the generic Spawn. Spawn instantiates the prefab, reparents the copy and places
 * it. The containers come from other singletons (AldaRexMenuManager, MoreItemBar,
 * PR_SearchResultBox), so the matching one must be in the scene when a row is spawned.
 */
using UnityEngine;

namespace AldaRex
{
	/// <summary>
	/// Makes the online module's list rows from their prefabs and puts each row in the menu or box
	/// that shows that list.
	/// </summary>
	public class PR_SpawnManager : MonoBehaviour
	{
		public btnEnterCompetition prefabEnterCompetition;
		public btnGameSession prefabGameSession;
		public btnLeaderboard prefabLeaderboard;
		public btnRank prefabRank;
		public btnMoreItem prefabMoreItem;
		public btnSessionResult prefabSessionResult;

		#region Singleton
		static PR_SpawnManager s_Instance = null;

		public static PR_SpawnManager instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = FindObjectOfType(typeof(PR_SpawnManager)) as PR_SpawnManager;
					// In that case the getter returns null. Unlike PR_Connector, no object is
					// created.
					if (s_Instance == null)
						Debug.Log("Could not locate an PR_SpawnManager object. \n You have to have exactly one PR_SpawnManager in the scene.");
				}
				return s_Instance;
			}
		}

		void OnApplicationQuit()
		{
			s_Instance = null;
		}
		#endregion

		public btnEnterCompetition SpawnbtnEnterCompetition(Vector3 pos)
		{
			return Spawn(prefabEnterCompetition, AldaRexMenuManager.instance.objChallengeMenu, pos);
		}

		public btnGameSession SpawnbtnGameSession(Vector3 pos)
		{
			return Spawn(prefabGameSession, AldaRexMenuManager.instance.objGameSessionsMenu, pos);
		}

		public btnLeaderboard SpawnbtnLeaderboard(Vector3 pos)
		{
			return Spawn(prefabLeaderboard, AldaRexMenuManager.instance.objLeaderboardsMenu, pos);
		}

		public btnRank SpawnbtnRank(Vector3 pos)
		{
			return Spawn(prefabRank, AldaRexMenuManager.instance.objRankingsMenu, pos);
		}

		public btnMoreItem SpawnbtnMoreItem(Vector3 pos)
		{
			return Spawn(prefabMoreItem, MoreItemBar.instance, pos);
		}

		public btnSessionResult SpawnbtnSessionResult(Vector3 pos)
		{
			return Spawn(prefabSessionResult, PR_SearchResultBox.instance, pos);
		}

		/// <summary>
		/// pos is in the container's own space. For example, pos (0, -80, 0) puts the row 80 units
		/// below the container's origin.
		/// </summary>
		T Spawn<T>(T prefab, Component list, Vector3 pos) where T : Component
		{
			T obj = Instantiate(prefab);
			// By default SetParent keeps the world position. The next step overwrites it, so only
			// pos decides where the row ends up.
			obj.transform.SetParent(list.transform);
			obj.transform.localPosition = pos;
			return obj;
		}
	}
}

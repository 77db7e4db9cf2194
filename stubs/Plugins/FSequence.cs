// Stands in for Flux's FSequence (a cutscene player, a renderer): Play plays nothing and only
// counts that it was played. The sequences' event tracks are scene data and are not rebuilt.
using UnityEngine;

namespace Flux
{
	public class FSequence : MonoBehaviour
	{
		public int PlayCount;

		public void Play()
		{
			PlayCount++;
		}
	}
}

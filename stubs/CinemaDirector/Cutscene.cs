// Replacement for Cinema Director: Cutscene, the cut-scene player; Play marks it playing.
using UnityEngine;

namespace CinemaDirector
{
	public class Cutscene : MonoBehaviour
	{
		public bool IsPlaying { get; private set; }

		public void Play()
		{
			IsPlaying = true;
		}
	}
}

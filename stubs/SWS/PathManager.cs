// Replacement for Simple Waypoint System (SWS): PathManager, a path given by its waypoints in order.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}
}

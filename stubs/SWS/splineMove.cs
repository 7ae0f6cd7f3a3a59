// Replacement for Simple Waypoint System (SWS): splineMove walks its object through a PathManager's waypoints.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public float speed = 5f;
		public PathManager pathContainer;

		// Index of the waypoint being walked to; -1 while stopped.
		private int next = -1;

		public void StartMove()
		{
			next = 0;
		}

		public void Stop()
		{
			next = -1;
		}

		void Update()
		{
			float step = speed * Time.deltaTime;
			while (next >= 0)
			{
				Vector3 waypoint = pathContainer.waypoints[next].position;
				Vector3 toWaypoint = waypoint - transform.position;
				if (toWaypoint.magnitude > step)
				{
					transform.position += toWaypoint.normalized * step;
					return;
				}
				// Reached: the rest of this frame's step goes on towards the next waypoint.
				transform.position = waypoint;
				step -= toWaypoint.magnitude;
				next = next + 1 < pathContainer.waypoints.Length ? next + 1 : -1;
			}
		}
	}
}

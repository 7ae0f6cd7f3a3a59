// Replacement for Simple Waypoint System (SWS): splineMove walks its object through a PathManager's waypoints.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public float speed = 5f;
		public PathManager pathContainer;

		// Where the walk began, and the distance travelled from there; -1 while stopped.
		private Vector3 start;
		private float travelled = -1f;

		public void StartMove()
		{
			start = transform.position;
			travelled = 0f;
		}

		public void Stop()
		{
			travelled = -1f;
		}

		// The object is placed by the distance travelled along the path, so it arrives on time
		// whatever else moves it meanwhile.
		void Update()
		{
			if (travelled < 0f)
			{
				return;
			}
			travelled += speed * Time.deltaTime;
			float left = travelled;
			Vector3 from = start;
			foreach (Transform waypoint in pathContainer.waypoints)
			{
				float length = Vector3.Distance(from, waypoint.position);
				if (left < length)
				{
					transform.position = from + (waypoint.position - from).normalized * left;
					return;
				}
				left -= length;
				from = waypoint.position;
			}
			transform.position = from;
			travelled = -1f;
		}
	}
}

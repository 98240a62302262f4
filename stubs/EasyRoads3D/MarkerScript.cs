// Stand-in for the EasyRoads3D road asset's marker script: only the road settings SurfaceScript
// reads through objectScript.
using UnityEngine;

public class MarkerScript : MonoBehaviour {

	public RoadSettings objectScript = new RoadSettings();

	public class RoadSettings {
		public int materialType;
		public float surfaceOpacity = 1;
	}
}

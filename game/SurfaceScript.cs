/*
 * Loads an opaque or alpha material based on the parent's objectScript settings, then gives this
 * renderer its own copy with the configured opacity.
 */
using UnityEngine;

public class SurfaceScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Material surfaceMaterial;

		if (transform.parent.GetComponent<MarkerScript>().objectScript.materialType == 0)
		{
			// Instantiate makes a copy, so changing its alpha leaves the loaded asset untouched.
			surfaceMaterial=(Material)Instantiate(Resources.Load("surfaceMaterial",typeof(Material)));
		} else {
			surfaceMaterial=(Material)Instantiate(Resources.Load("surfaceAlphaMaterial",typeof(Material)));
		}
		Color col=surfaceMaterial.color;
		col.a=transform.parent.GetComponent<MarkerScript>().objectScript.surfaceOpacity;
		surfaceMaterial.color=col;
		gameObject.GetComponent<MeshRenderer>().sharedMaterial=surfaceMaterial;
	}	
}

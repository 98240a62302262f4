/*
 * Attaches a terrain identifier string to a game object as data.
 */
using UnityEngine;
 
public class EasyRoads3DTerrainID : MonoBehaviour {
 
    public string terrainid;
 
}

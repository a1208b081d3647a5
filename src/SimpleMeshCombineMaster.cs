/*
 * Component exposing a single inspector flag for generating lightmap UVs.
 */
using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour {

	public bool generateLightmapUV;
}

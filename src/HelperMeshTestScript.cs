/*
 * On start, sets one texture as the material's main texture and another into its _AlphaTex slot.
 */
using UnityEngine;

public class HelperMeshTestScript : MonoBehaviour {

	public Texture2D _test1;
	public Texture2D _test2;
	public MeshRenderer render;
	
	void Start ()
	{
		render.material.mainTexture = _test1;
		render.material.SetTexture("_AlphaTex",_test2);
	}
}

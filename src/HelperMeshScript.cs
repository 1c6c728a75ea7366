/*
 * Swaps a mesh's main and alpha textures by index, and darkens or restores its material colour.
 */
using UnityEngine;

public class HelperMeshScript : MonoBehaviour {
	
	public Texture2D[] _mainTexture;
	public Texture2D[] _alphaTexture;
	public MeshRenderer _render;
	
	public void SetMeshTextureWithId(int i)
	{
		_render.material.mainTexture = _mainTexture[i];
		// Both arrays are read at the same index, so entry i of _mainTexture pairs with entry i of
		// _alphaTexture.
		_render.material.SetTexture("_AlphaTex",_alphaTexture[i]);
	}
	
	public void HoldHeadIcon(bool _hold)
	{
		if(_hold){
			_render.material.color = new Color(0.1f,0.1f,0.1f,1f);
		}else{
			_render.material.color = new Color(1f,1f,1f,1f);
		}
	}
}

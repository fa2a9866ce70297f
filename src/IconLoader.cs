/*
 * Sets the renderer's texture from the Resources path when enabled, and clears it when disabled.
 */
using UnityEngine;

public class IconLoader : MonoBehaviour {
	
	public	string	_path = string.Empty;
	
	// Use this for initialization
	void OnEnable () {

		this.gameObject.renderer.material.mainTexture = (Texture2D)Resources.Load(_path);
	}
	
	void	OnDisable()
	{
		this.gameObject.renderer.material.mainTexture = null;
	}
}

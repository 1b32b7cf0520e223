/*
 * Loads a fill material at start and tiles its texture five times per unit of local X and Z scale.
 */
using UnityEngine;

public class FillPlanes : MonoBehaviour {
	public Material fill;
	
	void Start () {
		fill = (Material) Resources.Load("WorldFill/World02.Fill", typeof(Material));
		this.renderer.material = fill; // Assign it to the renderer here!
		this.renderer.material.mainTextureScale = new Vector2(transform.localScale.x * 5, transform.localScale.z * 5);
	}
}

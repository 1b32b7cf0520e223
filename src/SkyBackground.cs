/*
 * Stretches a quad across the main camera's view and scrolls its material's texture sideways to
 * make a moving sky.
 */
using UnityEngine;

[RequireComponent (typeof(MeshRenderer))]
[RequireComponent (typeof(MeshFilter))]

public class SkyBackground : MonoBehaviour {

	private const float velocity = 25f;

	public Material newMaterial;
	private float offset = 0;

	// Use this for initialization
	void Start () {

		GetComponent<MeshFilter>().mesh = CreatePlaneMesh();
		
		renderer.material = newMaterial;

	}
	
	// Update is called once per frame
	void Update () {

		//Fondo cielo

		renderer.material.mainTextureOffset = new Vector2(offset,0);
		// The offset grows by 1/25 per second, so the texture shifts one full width every 25
		// seconds. The new value is applied on the next frame.
		offset+=Time.deltaTime/velocity;


		

	}
	
	Mesh CreatePlaneMesh(){
		Mesh skyBox = new Mesh();
		
		Vector3[] skyBoxVertices = new Vector3[]{
			Camera.mainCamera.ViewportToWorldPoint(new Vector3(1,1,10)),
			Camera.mainCamera.ViewportToWorldPoint(new Vector3(1,0,10)),
			Camera.mainCamera.ViewportToWorldPoint(new Vector3(0,1,10)),
			Camera.mainCamera.ViewportToWorldPoint(new Vector3(0,0,10))
		};
		Vector2[] skyBoxUV = new Vector2[]{
			new Vector2(1,1),new Vector2(1,0),new Vector2(0,1),new Vector2(0,0)
		};
		// Two triangles, 0-1-2 and 2-1-3, cover the quad. Each vertex's UV equals its viewport
		// corner, so the texture spans the view once.
		int[] skyBoxTriangles = new int[]{0,1,2,2,1,3};
		skyBox.vertices=skyBoxVertices;
		skyBox.uv=skyBoxUV;
		skyBox.triangles=skyBoxTriangles;
		
		skyBox.RecalculateNormals();
		
		return skyBox;
	}

}

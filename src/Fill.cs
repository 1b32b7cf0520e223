/*
 * Frames a rectangular play area with four planes that form a border sizeFill wide, then gives
 * each plane the current world's material and floor string. Sizes and positions use 10 world units
 * per unit of scale, as for Unity's default plane, so startX and startZ mark the area's corner and
 * sizeX by sizeY its extent in those units. The floor string goes to each plane's
 * FloorDetectorNoTest, which passes it on when the ball lands.
 */
using UnityEngine;

public class Fill : MonoBehaviour {

	public Material fill;
	public string floorFillType;

	public GameObject PlaneLeft;
	public GameObject PlaneRight;
	public GameObject PlaneUp;
	public GameObject PlaneDown;
	
	public int startX;
	public int startZ;
	public int sizeX;
	public int sizeY;
	public int sizeFill;
	
	void Start () {
		int auxCurrentWorld;
		// With no game manager yet, world 1 is used.
		if(StaticManager.gameManagerScript==null){
			auxCurrentWorld=1;
		}else{
			auxCurrentWorld=StaticManager.gameManagerScript.currentWorld;
		}
		// A world outside 1 to 3 matches no case, so fill and floorFillType keep their Inspector
		// values.
		switch(auxCurrentWorld){
		case 1:
			fill=((Material)Resources.Load("WorldFill/World01.Fill",typeof(Material)));
			floorFillType="sand";
			break;
		case 2:
			fill=((Material)Resources.Load("WorldFill/World02.Fill",typeof(Material)));
			floorFillType="jungleSand";
			break;
		case 3:
			fill=((Material)Resources.Load("WorldFill/World03.Fill",typeof(Material)));
			floorFillType="lunarSand";
			break;
		}
		Transform plane=PlaneLeft.transform;
		plane.localScale=new Vector3(sizeFill,1,sizeY);
		// The left plane sits just outside the area's left edge; with startX 0 and sizeFill 2 its
		// centre is at x -10, so it spans -20 to 0.
		plane.position=new Vector3(startX-(sizeFill/2.0f)*10,0,startZ+(sizeY/2.0f)*10);
		plane=PlaneRight.transform;
		plane.localScale=new Vector3(sizeFill,1,sizeY);
		plane.position=new Vector3(startX+sizeX*10+(sizeFill/2.0f)*10,0,startZ+(sizeY/2.0f)*10);
		plane=PlaneUp.transform;
		// Top and bottom planes are sizeFill wider on each side so they also cover the corners
		// beside the left and right planes.
		plane.localScale=new Vector3(sizeX+2*sizeFill,1,sizeFill);
		plane.position=new Vector3(startX+(sizeX/2.0f)*10,0,startZ+sizeY*10+(sizeFill/2.0f)*10);
		plane=PlaneDown.transform;
		plane.localScale=new Vector3(sizeX+2*sizeFill,1,sizeFill);
		plane.position=new Vector3(startX+(sizeX/2.0f)*10,0,startZ-(sizeFill/2.0f)*10);
		
		PlaneLeft.GetComponent<FloorDetectorNoTest>().floor=floorFillType;
		PlaneLeft.renderer.material=fill;
		// Reading renderer.material gives each plane its own material instance, so each can tile
		// differently; 5 repeats per unit of scale over 10 world units repeats the texture every 2
		// world units.
		PlaneLeft.renderer.material.mainTextureScale=new Vector2(sizeFill*5,sizeY*5);
		PlaneRight.GetComponent<FloorDetectorNoTest>().floor=floorFillType;
		PlaneRight.renderer.material=fill;
		PlaneRight.renderer.material.mainTextureScale=new Vector2(sizeFill*5,sizeY*5);
		PlaneUp.GetComponent<FloorDetectorNoTest>().floor=floorFillType;
		PlaneUp.renderer.material=fill;
		PlaneUp.renderer.material.mainTextureScale=new Vector2((sizeX+2*sizeFill)*5,sizeFill*5);
		PlaneDown.GetComponent<FloorDetectorNoTest>().floor=floorFillType;
		PlaneDown.renderer.material=fill;
		PlaneDown.renderer.material.mainTextureScale=new Vector2((sizeX+2*sizeFill)*5,sizeFill*5);
	}
}

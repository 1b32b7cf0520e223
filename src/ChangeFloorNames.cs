/*
 * At start, renames the tiles of the UniTileTileset on the object named prefabName to jungle
 * variants, leaving other names unchanged, and logs each tile's final name.
 */
using UnityEngine;

public class ChangeFloorNames : MonoBehaviour {
	
	public string prefabName;
	
	void Start() 
	{
		// An object with this name and a UniTileTileset component must exist in the scene when
		// Start runs.
		UniTileTile[] tiles = GameObject.Find(prefabName).GetComponent<UniTileTileset>().tiles;
		for (int i = 0; i < tiles.Length; i++)
		{
			if(tiles[i].name.Equals("asphaltNormal"))
			{
				tiles[i].name = "jungleNormal";
			}
			else if(tiles[i].name.Equals("oil"))
			{
				tiles[i].name = "jungleOil";
			}
			else if(tiles[i].name.Equals("sand"))
			{
				tiles[i].name = "jungleSand";
			}
			else if(tiles[i].name.Equals("asphaltStrongRoughness"))
			{
				tiles[i].name = "jungleStrongRoughness";
			}
			else if(tiles[i].name.Equals("asphalTrelief"))
			{
				tiles[i].name = "jungleTrelief";
			}
			else if(tiles[i].name.Equals("asphaltSoftRoughness"))
			{
				tiles[i].name = "jungleSoftRoughness";
			}
			else if(tiles[i].name.Equals("water"))
			{
				tiles[i].name = "jungleWater";
			}
			else if(tiles[i].name.Equals("asphaltHole"))
			{
				tiles[i].name = "jungleHole";
			}
			print("Tile: " + i + " FloorType: " + tiles[i].name);
		}
	}
}

// Stand-in for the UniTile tile-map plug-in: a tileset of named tiles, and a layer whose cells hold
// tile indices into it (-1 for no tile).
using UnityEngine;

public class UniTileTile
{
	public string name;
}

public class UniTileTileset : MonoBehaviour
{
	public UniTileTile[] tiles = new UniTileTile[0];
}

public class TileLayer : MonoBehaviour
{
	public Vector2 layerSize;
	public UniTileTileset tileset;
	// Row by row: cell (x, y) is cells[y * layerSize.x + x].
	public int[] cells = new int[0];

	public string GetName(int x, int y)
	{
		int width = (int)layerSize.x;
		if (x < 0 || y < 0 || x >= width || y >= (int)layerSize.y) return null;
		int index = cells[y * width + x];
		return index < 0 ? null : tileset.tiles[index].name;
	}
}

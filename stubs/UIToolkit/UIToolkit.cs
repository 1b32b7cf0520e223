// Stand-in for the UIToolkit HUD plug-in: the UI component (its Awake makes the first toolkit),
// UIToolkit.addSprite and UISprite, placed by fractions of the screen, each a blank 32 x 32
// placeholder. Nothing is drawn; the host prints the sprites that are on screen.
using System.Collections.Generic;
using UnityEngine;

public class UI : MonoBehaviour
{
	public int maxWidthOrHeightForSD = 1500;
	public static UIToolkit firstToolkit;

	void Awake() { firstToolkit = new UIToolkit(); }
}

public class UIToolkit
{
	public List<UISprite> sprites = new List<UISprite>();

	public UISprite addSprite(string filename, int xPos, int yPos, int depth)
	{
		UISprite sprite = new UISprite { name = filename, x = xPos, y = yPos };
		sprites.Add(sprite);
		return sprite;
	}
}

public class UISprite
{
	public string name;
	public float width = 32, height = 32;
	// Top-left corner in screen pixels, y down.
	public float x, y;

	public bool onScreen { get { return x >= 0 && y >= 0 && x + width <= Screen.width && y + height <= Screen.height; } }

	public void positionFromTopLeft(float percentFromTop, float percentFromLeft) { x = percentFromLeft * Screen.width; y = percentFromTop * Screen.height; }
	public void positionFromTopRight(float percentFromTop, float percentFromRight) { x = Screen.width - percentFromRight * Screen.width - width; y = percentFromTop * Screen.height; }
	public void positionFromBottomLeft(float percentFromBottom, float percentFromLeft) { x = percentFromLeft * Screen.width; y = Screen.height - percentFromBottom * Screen.height - height; }
	public void positionFromBottomRight(float percentFromBottom, float percentFromRight) { x = Screen.width - percentFromRight * Screen.width - width; y = Screen.height - percentFromBottom * Screen.height - height; }
}

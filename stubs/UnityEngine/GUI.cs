// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, Event). Nothing is
// rendered: each call is recorded in Engine.gui so the host can print what the screen shows, and
// GUI.Button is true in the frame the mouse button is released inside its rect.
using System;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum EventType { MouseDown, MouseUp, Repaint, Layout }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;

		internal GUIStyle Clone()
		{
			GUIStyle s = (GUIStyle)MemberwiseClone();
			s.normal = Copy(normal); s.active = Copy(active); s.focused = Copy(focused);
			return s;
		}

		static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
	}

	public class GUIContent
	{
		public string text = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		static Vector2 ScreenCentre(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.xMin, r.yMin, 0)), b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0));
			return new Vector2((a.x + b.x) / 2, Screen.height - (a.y + b.y) / 2);
		}

		static void Record(string kind, string name, Rect r)
		{
			Engine.gui.Add(new GuiRecord { kind = kind, name = name, point = ScreenCentre(r) });
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			string name = style != null && style.name != "" ? style.name : content.text;
			Record("button", name, position);
			// Only the release inside the rect counts, and the press may have begun anywhere.
			// Unity's button also needs the press to begin on it.
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 mouse = matrix.inverse.MultiplyPoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			return position.Contains(mouse);
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }

		public static void DrawTexture(Rect position, Texture image) { if (image != null) Record("texture", image.name, position); }
		/// <summary>
		/// The scale mode is ignored here, while Unity uses it to fit the image's aspect into the
		/// rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", "\"" + text + "\"", position); }
		public static void Label(Rect position, string text) { Label(position, text, null); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.gui.Add(new GuiRecord { kind = "label", name = "\"" + text + "\"", point = new Vector2(0, Screen.height) }); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}

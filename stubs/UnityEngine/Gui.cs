// Plain stand-in for the Unity engine (not Unity): the old GUI layer (GUITexture, GUIText, GUILayer hit
// tests on screen rects, origin bottom left) and the immediate-mode OnGUI calls (GUI.Button, Label,
// TextField; origin top left), with textures as blank placeholders of a size.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>The element's rect in screen pixels, origin bottom left.</summary>
		public virtual Rect GetScreenRect() { return new Rect(); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		internal Vector2 ViewportOffset()
		{
			Vector3 p = transform.position;
			return new Vector2(p.x * Screen.width, p.y * Screen.height);
		}
	}

	public sealed class GUITexture : GUIElement
	{
		[SerializeField] Texture m_texture;
		[SerializeField] Color m_color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		[SerializeField] Rect m_pixelInset;
		public Texture texture { get { return m_texture; } set { m_texture = value; } }
		public Color color { get { return m_color; } set { m_color = value; } }
		public Rect pixelInset { get { return m_pixelInset; } set { m_pixelInset = value; } }
		public override Rect GetScreenRect()
		{
			Vector2 o = ViewportOffset();
			return new Rect(o.x + m_pixelInset.x, o.y + m_pixelInset.y, m_pixelInset.width, m_pixelInset.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		[SerializeField] string m_text = "";
		[SerializeField] int m_fontSize;
		[SerializeField] Vector2 m_pixelOffset;
		[SerializeField] Material m_material = new Material((Shader)null);
		public string text { get { return m_text; } set { m_text = value ?? ""; } }
		public int fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
		public Vector2 pixelOffset { get { return m_pixelOffset; } set { m_pixelOffset = value; } }
		public Material material { get { return m_material; } set { m_material = value; } }
		/// <summary>The text's box, its upper left corner at the offset; a character is about 0.6 of the font size wide.</summary>
		public override Rect GetScreenRect()
		{
			Vector2 o = ViewportOffset();
			string[] lines = m_text.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
			float size = m_fontSize > 0 ? m_fontSize : 16;
			float w = longest * size * 0.6f, h = lines.Length * size;
			return new Rect(o.x + m_pixelOffset.x, o.y + m_pixelOffset.y - h, w, h);
		}
	}

	public sealed class GUILayer : Behaviour
	{
		/// <summary>The enabled element of an active object whose rect holds the point, highest z first.</summary>
		public GUIElement HitTest(Vector3 screenPosition)
		{
			GUIElement best = null;
			foreach (GUIElement e in GUI.Elements())
				if (e.HitTest(screenPosition) && (best == null || e.transform.position.z > best.transform.position.z)) best = e;
			return best;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		/// <summary>A style named by a string (the skin's custom styles) draws as a plain one.</summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUISkin : Object
	{
		public GUIStyle textArea = new GUIStyle();
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame: "button", "label" or "textfield", its rect and text.</summary>
		public struct Drawn { public string kind; public Rect rect; public string text; }
		static List<Drawn> s_drawn = new List<Drawn>(), s_lastDrawn = new List<Drawn>();
		static Rect? s_focus;
		static string s_typed;

		public static GUISkin skin { get; set; } = new GUISkin();
		public static IList<Drawn> LastFrame { get { return s_lastDrawn; } }

		/// <summary>Text the host typed, for the text field that had the last click.</summary>
		public static void Type(string text) { s_typed = text; }

		internal static void Reset() { s_drawn.Clear(); s_lastDrawn.Clear(); s_focus = null; s_typed = null; }
		internal static void BeginFrame() { s_drawn = new List<Drawn>(); s_lastDrawn = s_drawn; }

		internal static IEnumerable<GUIElement> Elements()
		{
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
					if (c is GUIElement && ((GUIElement)c).enabled && !c.m_destroyed) yield return (GUIElement)c;
			}
		}

		static Vector2 Mouse() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }
		static void Record(string kind, Rect r, string text) { s_drawn.Add(new Drawn { kind = kind, rect = r, text = text }); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, Texture image) { return Button(position, image == null ? "" : image.name, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", position, text);
			return Input.GetMouseButtonUp(0) && position.Contains(Mouse());
		}
		public static void Label(Rect position, string text) { Record("label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Input.GetMouseButtonDown(0)) s_focus = position.Contains(Mouse()) ? position : null;
			if (s_typed != null && s_focus.HasValue && s_focus.Value.Equals(position))
			{
				text = s_typed.Length > maxLength ? s_typed.Substring(0, maxLength) : s_typed;
				s_typed = null;
			}
			Record("textfield", position, text);
			return text;
		}
	}
}

// Plain stand-in for the Unity engine (not Unity): mouse and touch input, set by the host program for
// exactly the frames its commands cover.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector3 s_mouse, s_prevMouse, s_nextMouse;
		static bool s_held, s_prevHeld, s_nextHeld;
		static Touch[] s_touches = new Touch[0];
		static readonly List<Touch> s_nextTouches = new List<Touch>();

		public static Vector3 mousePosition { get { return s_mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_held && !s_prevHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_held && s_prevHeld; }
		/// <summary>"Mouse X"/"Mouse Y": the mouse movement of this frame, a tenth of its pixels.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (s_mouse.x - s_prevMouse.x) * 0.1f;
			if (axisName == "Mouse Y") return (s_mouse.y - s_prevMouse.y) * 0.1f;
			return 0f;
		}
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }

		/// <summary>The host's hand on the mouse for the next frame: where it is and whether the left button is held.</summary>
		public static void SetMouse(Vector3 position, bool held) { s_nextMouse = position; s_nextHeld = held; }
		/// <summary>The host's touch for the next frame only.</summary>
		public static void AddTouch(Touch touch) { s_nextTouches.Add(touch); }

		internal static void BeginFrame()
		{
			s_prevMouse = s_mouse; s_prevHeld = s_held;
			s_mouse = s_nextMouse; s_held = s_nextHeld;
			s_touches = s_nextTouches.ToArray();
			s_nextTouches.Clear();
		}
		internal static void Reset() { s_mouse = s_prevMouse = s_nextMouse = Vector3.zero; s_held = s_prevHeld = s_nextHeld = false; s_touches = new Touch[0]; s_nextTouches.Clear(); }
	}
}

// Stand-in for the Unity engine: the immediate-mode GUI's label call and Event.current.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7 }

	// OnGUI runs once for each key or mouse-button change of the frame, then once to repaint.
	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public int button { get; set; }
		public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
	}

	// Nothing is drawn.
	public static class GUI
	{
		// Stand-in only: the texts GUI.Label drew in the last frame's repaint.
		public static readonly List<string> Labels = new List<string>();
		public static void Label(Rect position, string text) { if (Event.current == null || Event.current.type == EventType.Repaint) Labels.Add(text); }
	}
}

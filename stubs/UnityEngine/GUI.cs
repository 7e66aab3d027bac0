// Stand-in for the Unity engine's immediate-mode GUI. Nothing is rendered: each control drawn in
// the current pass is listed in Engine.Drawn ("Button:Sign Out"), a Button returns true when the
// host clicked its text, and a TextField returns the text the host typed into it (by its order).
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() {}

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			padding.top = other.padding.top;
		}

		public int fontSize { get; set; }
		public RectOffset padding { get; } = new RectOffset();
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Engine.Drawn.Add("Label:" + text);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Engine.Drawn.Add("Button:" + text);
			if (Engine.ClickedButton != text)
			{
				return false;
			}
			Engine.ClickedButton = null;
			return true;
		}

		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			int index = Engine.Drawn.FindAll(d => d.StartsWith("TextField:")).Count;
			Engine.Drawn.Add("TextField:" + text);
			string typed;
			return Engine.TypedText.TryGetValue(index, out typed) ? typed : text;
		}

		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Engine.Drawn.Add("TextArea:" + text);
			return text;
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) {}
		public static void EndArea() {}
		public static void BeginHorizontal(params GUILayoutOption[] options) {}
		public static void EndHorizontal() {}
		public static void BeginVertical(params GUILayoutOption[] options) {}
		public static void EndVertical() {}
		public static void EndScrollView() {}
		public static void Space(float pixels) {}
	}
}

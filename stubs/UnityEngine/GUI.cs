// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState): nothing is drawn and no button is ever clicked.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		// Nobody types into it, so the text comes back unchanged.
		public static string TextArea(Rect position, string text)
		{
			return text;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}
}

// Stand-in for Unity's RectTransform (UI layout transform): only the Edge enum is used; nothing is laid out.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public enum Edge
		{
			Left,
			Right,
			Top,
			Bottom
		}
	}
}

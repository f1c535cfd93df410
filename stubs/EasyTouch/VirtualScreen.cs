// Stand-in for EasyTouch's VirtualScreen (Hedgehog Team): the virtual screen is the real screen here, so rects come back as they are.
using UnityEngine;

public static class VirtualScreen
{
	public static Rect GetRealRect(Rect rect)
	{
		return rect;
	}
}

// Stand-in for NGUI's controls and roots (UIButton, UIToggle, UISlider, UIInput, UIGrid, UICenterOnChild, UIRoot, UICamera): values kept, clicks call their delegates; no input, layout or drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// Reached by SendMessage("OnClick"), as a tap or the start's "send" would do.
	protected void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	public bool startsActive;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIGrid : MonoBehaviour
{
	// Children keep their positions: layout is not simulated.
	public void Reposition()
	{
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
	}
}

public class UIRoot : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
}

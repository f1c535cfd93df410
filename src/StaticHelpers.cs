using UnityEngine;

public static class StaticHelpers {

	public static void Log(object message)
	{
		Debug.Log(message);
	}

	/// <summary>
	/// Sends a method call to the target object with the object that caused it as its argument.
	/// </summary>
	public static void SendCustomMessage(GameObject target, string methodName, GameObject sender)
	{
		if(target != null)
		{
			target.SendMessage(methodName, sender);
		}
	}

	/// <summary>
	/// Position of the object in its root's space: its local position added to its parents' up to the root.
	/// </summary>
	public static Vector3 getObjectRealPosition(Transform t)
	{
		Vector3 position = Vector3.zero;
		for(Transform current = t; current != null && current.parent != null; current = current.parent)
		{
			position += current.localPosition;
		}
		return position;
	}
}

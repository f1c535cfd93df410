using System.Collections;
using UnityEngine;

/// <summary>
/// Receives calculated values from receivers
/// and passes own values to receivers
/// </summary>
public class SettingsGUIReceiverParent : MonoBehaviour
{
	private SettingsGUIReceiver[] childReceivers;
	private int childQuota;
	
	public	string stringValue	= "";
	public	float floatValue	= 1f;

	/// <summary>
	/// Iterates all receivers in it's hierarchy
	/// </summary>
	void Awake ()
	{
		// Collects receivers from the whole hierarchy, including any on this object.
		childReceivers	= ConvertToArray<SettingsGUIReceiver> (this.GetComponentsInChildren (typeof(SettingsGUIReceiver)));

		// The child count is fixed at Awake; receivers added later are never initialized.
		childQuota		= childReceivers.Length;
	}
	
	public void updateValues (string stringValue)
	{
		this.stringValue = stringValue;
	}

	public void updateValues (float floatValue)
	{
		this.floatValue = floatValue;
	}

	/// <summary>
	/// Convert's ArrayList to array
	/// Neeeded because in this case method "GetComponentsInChildren" returns ArrayList, not array
	/// and using this ArrayList type "SettingsGUIReceiver" we can't access attached receiver's methods
	/// </summary>
	/// <returns>
	/// The to array.
	/// </returns>
	/// <param name='list'>
	/// List to convert
	/// </param>
	private static T[] ConvertToArray<T> (IList list)
	{
		//Create a new array of type T with the proper size
		var array = new T[list.Count];
		
		//Use the function shipped with the ArrayList class to convert it (ArrayList has function CopyTo)
		list.CopyTo (array, 0);
		
		//Return the new array
		return array;
	}

	// We are using this methods in SettingsController
	// We put values to the parents, then we send this value from it's parent to SettingsController
	// Then we pass this value to all children, that actually needs this setting value (for example slider or checkbox)

	public void init (int intValue)
	{
		// The int is also stored as the float value, which SettingsController reads back on exit.
		this.floatValue = intValue;

		for (int i = 0; i < childQuota; i++) {
			childReceivers [i].init (intValue);
		}
	}

	public void init (string stringValue)
	{
		this.stringValue = stringValue;
		
		for (int i = 0; i < childQuota; i++) {
			childReceivers [i].init (stringValue);
		}
	}

	public void init (float floatValue)
	{
		this.floatValue = floatValue;
		
		for (int i = 0; i < childQuota; i++) {
			childReceivers [i].init (floatValue);
		}
	}

	private void logError (string childName)
	{
		Debug.LogError ("SettingsGUIReceiverParent, Awake(), child: " + childName + " doesn't have 'SettingsGUIReceiver' component!");
	}
	
	public void printReceiver ()
	{
	}
}

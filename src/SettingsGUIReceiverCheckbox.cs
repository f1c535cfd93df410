using UnityEngine;

/// <summary>
/// Manages Checkbox for settings popup
/// </summary>
public class SettingsGUIReceiverCheckbox : MonoBehaviour, SettingsGUIReceiver
{
	/// <summary>
	/// True for positive values, false for negative ones (values and flags are set here: inspector edit)
	/// </summary>
	public	bool	reverseCheckbox;
	
	private	UIToggle				toggle;
	private	bool					checkBoxActive;
	private	SettingsGUIReceiverParent	parentReceiver;
	
	/// <summary>
	/// Disable all methods inside receiver if init() method hasn't been used
	/// </summary>
	private	bool					initialized;

	/// <summary>
	/// Initialize variables, get needed components
	/// </summary>
	private void Awake ()
	{
		this.toggle			= this.GetComponent<UIToggle>();
		this.parentReceiver = this.transform.parent.GetComponent<SettingsGUIReceiverParent>();
	}

	/// <summary>
	/// Get value calculated from checkbox activation and reverse flag
	/// </summary>
	/// <returns>
	/// Value ready to be send to parent
	/// </returns>
	private float getValue() {
		// With reverseCheckbox set, a ticked box yields 0 and an unticked one yields 1.
		if(checkBoxActive) {
			if(reverseCheckbox) {
				return 0f;
			} else {
				return 1f;
			}
		} else {
			if(reverseCheckbox) {
				return 1f;
			} else {
				return 0f;
			}
		}
	}

	public void init (int intValue)
	{
		this.initialized = true;
		
		// Only 0 and 1 set the box; any other value logs a warning and leaves the box as it was.
		if (intValue == 0) {
			if(reverseCheckbox) {
				toggleCheckbox(true);
			} else {
				toggleCheckbox(false);
			}
		} else if (intValue == 1) {
			if(reverseCheckbox) {
				toggleCheckbox(false);
			} else {
				toggleCheckbox(true);
			}
		} else {
			showWarning (intValue);	
		}
	}

	public void init (string stringValue)
	{
		initialized = true;
		
		// Accepts "true" or "false" in any case, but digits only as exactly "1" or "0".
		if (string.Equals(stringValue.ToLower(), "true") || string.Equals(stringValue, "1")) {
			init (1);
		} else if (string.Equals(stringValue.ToLower(), "false") || string.Equals(stringValue, "0"))  {
			init (0);
		} else {
			showWarning (stringValue);
		}
	}

	public void init (float floatValue)
	{
		initialized = true;
		// The float is truncated, so 0.9 becomes 0 and unticks a normal checkbox.
		init ((int)floatValue);
	}

	public void notifyParent ()
	{
		if (parentReceiver != null) {
			parentReceiver.updateValues (getValue());
		} else {
			showWarningNoParent ();
		}
	}

	/// <summary>
	/// Ignores clicks until init has run, so a click cannot send a value before the stored one is
	/// applied.
	/// </summary>
	public void toggleCheckBox ()
	{
		if (!this.initialized)
			return;
		
		this.checkBoxActive = !this.checkBoxActive;
		this.notifyParent ();
	}

	/// <summary>
	/// Sets both the UI toggle and the cached state without notifying the parent.
	/// </summary>
	private void toggleCheckbox(bool active) {
		this.toggle.value 		= active;
		this.checkBoxActive 	= active;
	}

	private void showWarning (int intValue)
	{
		Debug.LogWarning ("SettingsGUIReceiverCheckBox, init(int), intValue = " + intValue + ". value should be 0 or 1, wrong init method?");
	}
	
	private void showWarning (string stringValue)
	{
		Debug.LogWarning ("SettingsGUIReceiverCheckBox, init(string), stringValue = " + stringValue + ". value should be '0' or '1', wrong init method?");
	}

	private void showWarningNoParent ()
	{
		Debug.LogWarning ("SettingsGUIReceiverCheckBox, notifyParent(), Parent is == null, message cannot be sent");
	}

	public void printReceiver ()
	{
	}
}

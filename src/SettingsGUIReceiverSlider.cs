/*
 * Keeps a slider widget and a cached value in step and reports that value to the
 * SettingsGUIReceiverParent on the parent transform. Values come in through the init overloads,
 * which set the widget without telling the parent. Values go out through setSliderValueTouch,
 * which reads the widget and passes the value up with updateValues.
 */
using UnityEngine;

/// <summary>
/// Manages Slider for settings popup
/// </summary>
public class SettingsGUIReceiverSlider : MonoBehaviour, SettingsGUIReceiver
{
	private UISlider							slider;
	private float								sliderValue;
	private SettingsGUIReceiverParent			parentReceiver;

	/// <summary>
	/// Initialize variables, get needed components
	/// </summary>
	void Awake ()
	{
		this.slider			= this.GetComponent<UISlider>();
		this.parentReceiver = this.transform.parent.GetComponent<SettingsGUIReceiverParent>();
	}

	private float getValue() {
		return this.sliderValue;
	}

	public void init (int intValue)
	{
		// An int is valid only as 0 or 1, the two ends of the slider's range. Any other int logs a
		// warning and leaves the slider as it was.
		if ((intValue == 0) || (intValue == 1)) {
			this.setSliderValue((float)intValue);
		} else {
			this.showWarning (intValue);
		}
	}

	public void init (string stringValue)
	{
		this.showWarning (stringValue);
	}

	public void init (float floatValue)
	{
		// The range 0 to 1 is inclusive, so 0 and 1 are accepted. A value outside it, such as 1.5,
		// only logs a warning.
		if (floatValue < 0 || floatValue > 1) {
			this.showWarning (floatValue);
		} else {
			this.slider.value	=
			this.sliderValue 	= floatValue;
		}
	}

	public void notifyParent ()
	{
		if (parentReceiver != null) {
			parentReceiver.updateValues (sliderValue);
		} else {
			showWarningNoParent ();
		}
	}

	/// <summary>
	/// Reads the value the user set on the widget, then sends it up to the parent.
	/// </summary>
	public void setSliderValueTouch ()
	{
		this.sliderValue = this.slider.value;
		notifyParent ();
	}

	public void setSliderValue (float value)
	{
		slider.value	 = value;
		sliderValue		 = value;
	}

	private void showWarning (float floatValue)
	{
		Debug.LogWarning ("SettingsGUIReceiverSlider, init(int/float), intValue/floatValue = " + floatValue + ". value should be 0.0 - 1.0, wrong init method?");
	}

	private void showWarning (string stringValue)
	{
		Debug.LogWarning ("SettingsGUIReceiverSlider, init(int), stringValue = " + stringValue + ". String is invalid for slider, value should be 0.0 - 1.0, wrong init method?");
	}

	private void showWarningNoParent ()
	{
		Debug.LogWarning ("SettingsGUIReceiverSlider, notifyParent(), Parent is == null, message cannot be sent");
	}
	
	public void printReceiver ()
	{
	}
}

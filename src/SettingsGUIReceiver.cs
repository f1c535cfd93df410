/// <summary>
/// A settings widget (checkbox, slider) under a SettingsGUIReceiverParent: the parent passes the
/// stored value down through init, and the widget sends its new value up through notifyParent.
/// </summary>
public interface SettingsGUIReceiver {

	void init(int intValue);

	void init(string stringValue);

	void init(float floatValue);

	void notifyParent();

	void printReceiver();
}

/*
 * Awake loads a UIToggle's state from a PlayerPrefs int under SaveAs, or DefaultValue when the key
 * is absent. SavePrefs writes the state back as 1 or 0.
 */
using UnityEngine;

public class UITogglePrefs : MonoBehaviour
{
	public bool DefaultValue;

	private UIToggle toggle;

	public string SaveAs = string.Empty;

	private void Awake()
	{
		this.toggle = base.GetComponent<UIToggle>();
		this.toggle.value = (PlayerPrefs.GetInt(this.SaveAs, (!this.DefaultValue) ? 0 : 1) > 0);
		this.toggle.startsActive = this.toggle.value;
	}

	public void SavePrefs()
	{
		PlayerPrefs.SetInt(this.SaveAs, (!this.toggle.value) ? 0 : 1);
	}
}

/*
 * Mirrors a UIInput's text into PlayerPrefs under SaveAs. Start loads it, keeping the current text
 * as the default, and Update saves each change it sees.
 */
using UnityEngine;

public class UIInputPrefs : MonoBehaviour
{
	public string SaveAs;

	private UIInput input;

	private string previousValue;

	private void Awake()
	{
		this.input = base.GetComponent<UIInput>();
	}

	private void Start()
	{
		this.input.value = PlayerPrefs.GetString(this.SaveAs, this.input.value);
		this.previousValue = this.input.value;
	}

	private void Update()
	{
		if (this.input.value != this.previousValue)
		{
			this.previousValue = this.input.value;
			PlayerPrefs.SetString(this.SaveAs, this.input.value);
		}
	}
}

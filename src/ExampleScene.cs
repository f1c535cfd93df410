/*
 * Demo behaviour that copies the PlayerPrefs strings INAPP1 through INAPP7 into seven labels,
 * first one second after Start and then every second; a touch only sets a flag.
 */
using UnityEngine;

public class ExampleScene: MonoBehaviour
{
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	public UILabel label4;
	public UILabel label5;
	public UILabel label6;
	public UILabel label7;
	private bool try_purchase;

	private string in_app_1_text;
	private string in_app_2_text;
	private string in_app_3_text;
	private string in_app_4_text;
	private string in_app_5_text;
	private string in_app_6_text;
	private string in_app_7_text;

	public int in_app_counter;

	private void Start()
	{
		try_purchase = false;
		in_app_counter = 0;
		// InvokeRepeating finds the method by its string name, so renaming refreshInApps without
		// updating this string stops the refresh with no compile error.
		InvokeRepeating("refreshInApps", 1, 1);
	}

	private void Update()
	{
		if (try_purchase == false)
		{
			if (Input.touchCount > 0)
			{
				try_purchase = true;
			}
		}
	}

	public void refreshInApps()
	{
		label1.text = PlayerPrefs.GetString("INAPP1");
		label2.text = PlayerPrefs.GetString("INAPP2");
		label3.text = PlayerPrefs.GetString("INAPP3");
		label4.text = PlayerPrefs.GetString("INAPP4");
		label5.text = PlayerPrefs.GetString("INAPP5");
		label6.text = PlayerPrefs.GetString("INAPP6");
		label7.text = PlayerPrefs.GetString("INAPP7");
	}
}

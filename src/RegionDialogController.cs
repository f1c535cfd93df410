/*
 * Drives the region picker window. Opening animates the panel in and refreshes every region button
 * before repositioning the grid. Picking a region clears button highlights, reports the switch,
 * reconnects through NetworkConnector with the new region, and tells parent objects about it.
 */
using UnityEngine;

public class RegionDialogController : MonoBehaviour
{
	private PanelAnimationInfo panelAnimationInfo;
	public UIGrid RegionBtnGrid;
    public RegionButton[] regionButtons;
	
	void Awake ()
	{
		panelAnimationInfo = GetComponent<PanelAnimationInfo>();		
	}

    public void SwitchRegion(CloudRegionCode code)
    {
        // set all buttons to default state
        disableAllHighlights();

		MultiplayerAnalyticsController.reportRegionSwitchedClicked(NetworkUtils.CurrentRegion.ToString(), code.ToString());
        // Disconnecting first marks the drop as requested and cancels any reconnect; Connect then
        // clears that flag and applies the chosen region.
        NetworkConnector.Instance.Disconnect();
        NetworkConnector.Instance.Connect(code);

        // notify parent we swithed region
        SendMessageUpwards("RegionSwitched", code, SendMessageOptions.DontRequireReceiver);
    }
	
	public void OpenWindow()
	{
		// Buttons are refreshed each time the window opens, so they show current region data.
		panelAnimationInfo.Animate( true, false );
		refreshRegions();
	}
	
	public void CloseWindow()
	{
		panelAnimationInfo.Animate( false, false );
	}
	
	public void refreshRegions()
	{
		for(int i = 0 ; i < regionButtons.Length ; i++)
		{
			regionButtons[i].refresh();
		}
		// The grid is laid out again after all buttons have refreshed.
		RegionBtnGrid.Reposition();
	}

    public void disableAllHighlights()
    {
        for (int i = 0; i < regionButtons.Length; i++)
            regionButtons[i].disableHighlight();
    }
}

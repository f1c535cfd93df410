using UnityEngine;

/// <summary>
/// One region of the region dialog: shown when the region is offered (NetworkRegionManager),
/// highlighted while it is the region connected to; a click switches to it.
/// </summary>
public class RegionButton : MonoBehaviour {

	public CloudRegionCode region;
	public GameObject highlight;

	void OnClick()
	{
		FindObjectOfType<RegionDialogController>().SwitchRegion(region);
		NGUITools.SetActive(highlight, true);
	}

	public void refresh()
	{
		NGUITools.SetActive(gameObject, NetworkRegionManager.GetAvailableRegions().Contains(region.ToString()));
		NGUITools.SetActive(highlight, NetworkUtils.CurrentRegion == region.ToString());
	}

	public void disableHighlight()
	{
		NGUITools.SetActive(highlight, false);
	}
}

/*
 * Holds three bundle flags and a serialized list of bundle material sets; on Awake it calls
 * changeMaterials only when ConfigData.USE_ASSET_BUNDLES is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialChangersForScene : MonoBehaviour {

    public bool usePrimaryMaterials = false;
    public bool useSecondaryMaterials = false;
    public bool useThirdMaterials = false;

    public List<MaterialsForBundles> materialChangers;

	void Awake()
	{
		if(ConfigData.USE_ASSET_BUNDLES)
		{
			changeMaterials();
		}
	}

	void changeMaterials()
	{

	}
}

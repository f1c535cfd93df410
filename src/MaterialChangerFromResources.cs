/*
 * Applies texture replacements to materials loaded from Resources under <bundle>/Static/Materials.
 * BundleDownloader calls replaceMaterialsInBundle after each download. It finds that bundle's
 * MaterialsForBundles in MaterialChangersList and runs replaceMaterial on each entry, taking
 * textures from the downloaded bundle or from Resources backup textures.
 * replaceGivenMaterialsForBundle falls back to loadStaticMaterial when a replacement fails.
 * loadStaticMaterialsForBundle uses only the Resources textures.
 */
using UnityEngine;

public class MaterialChangerFromResources : MonoBehaviour {

	public static void replaceMaterialsInBundle(string bundleName)
	{
        StaticHelpers.Log("replaceMaterialsInBundle : " + bundleName);
		MaterialsForBundles materialsInBundle = getMaterialChangersForBundle(bundleName);
		// The lookup below returns a default instance named ERROR when nothing matches, so this
		// name means the bundle has no configured changes. For example, SoundBundle is not listed
		// and stops here.
		if(materialsInBundle.bundleName == "ERROR")
		{
			return;
		}
		if(materialsInBundle.materialsToChange == null || materialsInBundle.materialsToChange.Count < 1)
		{
			return;
		}

		int materialsToChangeCount = materialsInBundle.materialsToChange.Count;
        for (int j = 0; j < materialsToChangeCount; j++)
        {
			replaceMaterial(materialsInBundle.materialsToChange[j], bundleName);
		}
	}

	/// <summary>
	/// Returns the first list entry whose bundle name matches exactly, or a new default instance.
	/// </summary>
	static MaterialsForBundles getMaterialChangersForBundle(string bundleName)
	{
		MaterialsForBundles m = new MaterialsForBundles();
		for(int i = 0; i < MaterialChangersList.materialChangesMain.Count; i++)
		{
			if(MaterialChangersList.materialChangesMain[i].bundleName == bundleName)
			{
				m = MaterialChangersList.materialChangesMain[i];
				break;
			}
		}
		return m;
	}


	/// <summary>
	/// Each material whose replacement fails is retried with its Resources backup texture; the
	/// result of that retry is not checked.
	/// </summary>
	public static void replaceGivenMaterialsForBundle(MaterialsForBundles matBundles)
    {
        int matToChangeLen = matBundles.materialsToChange.Count;
        for(int i = 0; i < matToChangeLen; i++)
        {
            if(!replaceMaterial(matBundles.materialsToChange[i], matBundles.bundleName))
            {
                loadStaticMaterial(matBundles.materialsToChange[i], matBundles.bundleName);
            }
        }
    }

    /// <summary>
    /// Path relative to a Resources folder: FirstBundle and MainMenuCatCustomization give
    /// FirstBundle/Static/Materials/MainMenuCatCustomization.
    /// </summary>
    public static string getPathToMaterial(string bundleName, string matName)
    {
        StaticHelpers.Log("getPathToMaterial: " + bundleName + "/Static/Materials/" + matName);
        return bundleName + "/Static/Materials/" + matName;
    }

    public static string getPathToBackupTexture(string bundleName, string texName)
    {
        return bundleName + "/Static/Textures/" + texName;
    }

    public static void loadStaticMaterialsForBundle(MaterialsForBundles matBundles)
    {
        StaticHelpers.Log("<color='lime'>loadStaticMaterialsForBundle : " + matBundles.bundleName + "</color>");
        int matToChangeLen = matBundles.materialsToChange.Count;
        for(int i = 0; i < matToChangeLen; i++)
        {
            loadStaticMaterial(matBundles.materialsToChange[i], matBundles.bundleName);
        }
    }

    /// <summary>
    /// Sets the main texture from the Resources backup texture only. Returns false when either
    /// asset is missing or of the wrong type, and also for entries in additional-texture mode,
    /// which it does not handle.
    /// </summary>
    static bool loadStaticMaterial(MaterialChange matChanger, string bundleName)
    {
        Object obj = Resources.Load(getPathToMaterial(bundleName, matChanger.materialToChange));
		if(obj == null)
		{
            return false;
		}
        StaticHelpers.Log("loadStaticMaterial");
        Material repMat = (obj as Material);

        if (repMat == null)
        {
            return false;
        }

        if (matChanger.baseTextureChange)
        {
            obj = Resources.Load(getPathToBackupTexture(bundleName, matChanger.texturePath));
            if (obj == null)
            {
                return false;
            }
            StaticHelpers.Log("loadStaticMaterial2");
            Texture2D repTex = (obj as Texture2D);
            if (repTex == null)
            {
                return false;
            }
            StaticHelpers.Log("loadStaticMaterial OK");
            repMat.mainTexture = repTex;

        }
        else
        {
            return false;
        }
        return true;
    }

	/// <summary>
	/// Returns true only when every texture for the entry was found and assigned. In main-texture
	/// mode it reads from the bundle once BundleDownloader holds that bundle, else from the
	/// Resources backup. In additional-texture mode it reads only from the bundle.
	/// </summary>
	static bool replaceMaterial(MaterialChange matChanger, string bundleName)
	{
        StaticHelpers.Log("replaceMaterial : " + matChanger.materialToChange);
        Object obj = Resources.Load(getPathToMaterial(bundleName, matChanger.materialToChange));
        if (obj == null)
        {
            return false;
        }
        StaticHelpers.Log("replaceMaterial2");
        Material repMat = (obj as Material);
        if (repMat == null)
        {
            return false;
        }

        if (matChanger.baseTextureChange)
        {
            if (BundleDownloader.Instance.getIfBundleWasDownloaded(bundleName))
            {
                obj = BundleDownloader.Instance.getObjectFromBundle(bundleName, matChanger.texturePath);
            }
            else
            {
                obj = Resources.Load(getPathToBackupTexture(bundleName, matChanger.texturePath));
            }
            
            if (obj == null)
            {
                return false;
            }
            StaticHelpers.Log("replaceMaterial4");
            Texture2D repTex = (obj as Texture2D);
            if (repTex == null)
            {
                return false;
            }
            StaticHelpers.Log("replaceMaterialOK");
            repMat.mainTexture = repTex;
        }
        else
        {
            Texture2D repTex = null;
            if(matChanger.additionalTextures == null || matChanger.additionalTextures.Count < 1)
            {
                return false;
            }
            
            // Textures are assigned one at a time, so a missing later texture returns false with
            // the earlier properties already changed on the material.
            for (int i = 0; i < matChanger.additionalTextures.Count; i++)
            {
                obj = BundleDownloader.Instance.getObjectFromBundle(bundleName, matChanger.additionalTextures[i].texturePath);
                if (obj == null)
                {
                    return false;
                }
                repTex = (obj as Texture2D);
                if (repTex == null)
                {
                    return false;
                }
                repMat.SetTexture(matChanger.additionalTextures[i].textureName, repTex);
            }
            StaticHelpers.Log("REPLACE ADDITIONAL TEXTURES OK!!");
        }
        return true;
	}
}

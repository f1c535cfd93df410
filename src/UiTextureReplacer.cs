/*
 * On Awake, replaces the UITexture on this object with the named texture from the named downloaded
 * bundle. It keeps the current texture when the component, the bundle or the asset is missing, or
 * when the asset is not a Texture.
 */
using UnityEngine;

public class UitextureReplacer : MonoBehaviour {

	private UITexture uiTexture;

    public string texName;
    public string bundleName;

	void Awake()
	{
		uiTexture = GetComponent<UITexture>();
		if(uiTexture == null)
		{
			return;
		}
		if(!BundleDownloader.Instance.getIfBundleWasDownloaded(bundleName))
		{
			return;
		}
		Object obj = BundleDownloader.Instance.getObjectFromBundle(bundleName, texName);
        if (obj == null)
        {
            return;
        }
        Texture tex = obj as Texture;
        if (tex == null)
        {
            return;
        }
        uiTexture.mainTexture = tex;
	}
}

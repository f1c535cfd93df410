/*
 * Serializable descriptions of material edits. A MaterialChange names a material and sets either
 * one replacement main texture, when baseTextureChange is true, or a list of
 * MaterialAdditionalTexture entries. Each of those entries pairs a shader texture property with a
 * texture asset name. The constructors choose the mode, and MaterialChangerFromResources reads
 * these fields.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MaterialAdditionalTexture
{
    public string textureName;
    public string texturePath;

    public MaterialAdditionalTexture()
    {
    }

    public MaterialAdditionalTexture(string texName, string texPath)
    {
        textureName = texName;
        texturePath = texPath;
    }
}

[System.Serializable]
public class MaterialChange
{
    public bool isFromBundle;
	public string materialToChange;

    /// <summary>
    /// Defaults to true, so the parameterless constructor selects the main-texture mode.
    /// </summary>
    public bool baseTextureChange = true;
	public string texturePath;

    public List<MaterialAdditionalTexture> additionalTextures;

	public MaterialChange()
	{
	}

    public MaterialChange(string mat, string tex)
    {
        isFromBundle = false;
        baseTextureChange = true;
        materialToChange = mat;
        texturePath = tex;
    }

    public MaterialChange(string mat, List<MaterialAdditionalTexture> newTextures)
    {
        isFromBundle = false;
        materialToChange = mat;
        baseTextureChange = false;
        additionalTextures = newTextures;
    }

    public MaterialChange(bool isFromBund, string mat, List<MaterialAdditionalTexture> newTextures)
    {
        isFromBundle = isFromBund;
        materialToChange = mat;
        baseTextureChange = false;
        additionalTextures = newTextures;
    }
}

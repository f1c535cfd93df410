/*
 * Assigns materials from maleMaterials in turn to the SkinnedMeshRenderer found on each direct
 * child, and the cycle carries on across calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwapNPCMaterial : MonoBehaviour
{
	public List<Material> maleMaterials;

	/// <summary>
	/// This is the next index to hand out; it persists between calls.
	/// </summary>
	private int lastMaterialIndex;

	private SkinnedMeshRenderer skinnedMeshRenderer;

	public void swapMaterial()
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			if (base.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
			{
				this.skinnedMeshRenderer = base.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
				this.skinnedMeshRenderer.material = this.maleMaterials[this.lastMaterialIndex];
				this.lastMaterialIndex++;
				// Wraps around, so with 3 materials and 4 renderers the fourth gets material 0. An
				// empty list throws on the first index.
				if (this.lastMaterialIndex == this.maleMaterials.Count)
				{
					this.lastMaterialIndex = 0;
				}
			}
		}
	}
}

/*
 * In Awake this keeps either the high- or the low-quality skinned mesh, destroys the other one
 * along with its skeleton when the skeletons differ, then restarts the animation.
 */
using UnityEngine;

public class QualityMeshReplacer : MonoBehaviour {

	public int minimumQualityToReplace;
	public SkinnedMeshRenderer lqMesh;
	public SkinnedMeshRenderer hqMesh;
	
	public void Awake()
	{
		// The high-quality mesh is kept only when the level is strictly above the threshold: a
		// threshold of 2 with level 2 keeps the low-quality mesh.
		if(minimumQualityToReplace < QualityController.Instance.QualityLevel)
		{
			SetHQSkinnedMesh();
		}
		else
		{
			SetLQSkinnedMesh();
		}
	}
	
	public void SetHQSkinnedMesh()
	{
		hqMesh.gameObject.SetActive(true);
		if(lqMesh.rootBone != hqMesh.rootBone)
		{
			Destroy(lqMesh.rootBone.parent.gameObject);
		}
		Destroy(lqMesh.gameObject);
		
		//restart animation
		animation.Play();
	}
	
	public void SetLQSkinnedMesh()
	{
		lqMesh.gameObject.SetActive(true);
		if(lqMesh.rootBone != hqMesh.rootBone)
		{
			Destroy(hqMesh.rootBone.parent.gameObject);
		}
		Destroy(hqMesh.gameObject);
		
		//restart animation
		animation.Play();
	}
}

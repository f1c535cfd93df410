/*
 * Edit-mode tool: ticking RUN makes Update, which runs in the editor, call addPhotonView once.
 * addPhotonView scans all active Points components, skips objects that have FractureReplace and
 * adds a PhotonView where one is missing. On an object that already has a PhotonView and exactly
 * two Points components, resolve removes one of them. More than two are only reported as an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TestAddPhotonView : MonoBehaviour
{
	private const bool USE_DEBUGG_LOGS = true;

	private List<Points> allPointsOnScene;

	public bool RUN;

	public void addPhotonView()
	{
		// Rebuilds the list on every run, so it reflects the scene at the moment RUN was ticked.
		this.allPointsOnScene = new List<Points>(UnityEngine.Object.FindObjectsOfType<Points>());
		// These flags are declared outside the loop, so a component of another type keeps the
		// value set for an earlier object.
		bool firstPointIsBaseClass = true;
		bool secondPointIsBaseClass = true;
		for (int i = 0; i < this.allPointsOnScene.Count; i++)
		{
			if (this.allPointsOnScene[i] == null)
			{
				continue;
			}
			if (this.allPointsOnScene[i].gameObject.GetComponent<FractureReplace>() == null)
			{
				// Objects that have just been given a PhotonView are not deduplicated until a
				// later run.
				if (this.allPointsOnScene[i].GetComponent<PhotonView>() != null)
				{
					Points[] tempPoints = this.allPointsOnScene[i].gameObject.GetComponents<Points>();
					if (tempPoints.Length == 2)
					{
						if (tempPoints[0].GetType() == typeof(Points))
						{
							UnityEngine.Debug.Log("<color=lime> tempPoints[0] == Points </color>");
							firstPointIsBaseClass = true;
						}
						else if (tempPoints[0].GetType() == typeof(PointsOnCollision))
						{
							UnityEngine.Debug.Log("<color=lime> tempPoints[0] == PointsOnCollision </color>");
							firstPointIsBaseClass = false;
						}
						if (tempPoints[1].GetType() == typeof(Points))
						{
							UnityEngine.Debug.Log("<color=lime> tempPoints[1] == Points </color>");
							secondPointIsBaseClass = true;
						}
						else if (tempPoints[1].GetType() == typeof(PointsOnCollision))
						{
							UnityEngine.Debug.Log("<color=lime> tempPoints[1] == PointsOnCollision </color>");
							secondPointIsBaseClass = false;
						}
						this.resolve(firstPointIsBaseClass, secondPointIsBaseClass, tempPoints[0], tempPoints[1]);
					}
					else if (tempPoints.Length > 2)
					{
						UnityEngine.Debug.LogError(string.Concat(new object[]
						{
							"<color=lime> MORE THAN 2 POINTS. Name: [",
							this.allPointsOnScene[i].gameObject.name,
							"] Position: [",
							this.allPointsOnScene[i].transform.position,
							"] </color>"
						}));
					}
				}
				else
				{
					this.allPointsOnScene[i].gameObject.AddComponent<PhotonView>();
					UnityEngine.Debug.Log("<color=lime> Photon View == NULL </color>");
				}
			}
			else
			{
				UnityEngine.Debug.Log("<color=lime> Fracture Replace != null </color>");
			}
		}
	}

	/// <summary>
	/// Keeps the PointsOnCollision when the pair has one plain Points and one PointsOnCollision;
	/// otherwise it keeps the first component and removes the second. DestroyImmediate is needed
	/// because Destroy cannot be used in edit mode.
	/// </summary>
	private void resolve(bool firstPointIsBaseClass, bool secondPointIsBaseClass, Points p1, Points p2)
	{
		if (firstPointIsBaseClass && secondPointIsBaseClass)
		{
			UnityEngine.Object.DestroyImmediate(p2);
		}
		else if (!firstPointIsBaseClass && secondPointIsBaseClass)
		{
			UnityEngine.Object.DestroyImmediate(p2);
		}
		else if (firstPointIsBaseClass && !secondPointIsBaseClass)
		{
			UnityEngine.Object.DestroyImmediate(p1);
		}
		else if (!firstPointIsBaseClass && !secondPointIsBaseClass)
		{
			UnityEngine.Object.DestroyImmediate(p2);
		}
	}

	private void Update()
	{
		if (this.RUN)
		{
			// Cleared before the work runs, so one tick gives exactly one pass.
			this.RUN = false;
			this.addPhotonView();
		}
	}
}

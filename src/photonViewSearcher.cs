using UnityEngine;

[ExecuteInEditMode]
public class photonViewSearcher : MonoBehaviour {

	public bool change;
	public int idToLookFor;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(change)
		{
			change = false;
			
			// Logs the name of every view whose ID matches; if none matches, nothing is logged.
			PhotonView[] allComponents = FindObjectsOfType<PhotonView>();
			for(int i = 0; i < allComponents.Length; ++i)
			{
				if(allComponents[i].viewID == idToLookFor)
				{
					Debug.Log(allComponents[i].name);
				}
			}
		}
	}
}

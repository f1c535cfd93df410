/*
 * Remembers which child of a centering list is selected by storing its index in PlayerPrefs under
 * SaveAs, and recenters on that child at the end of the first frame.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectPrefs : MonoBehaviour
{
    public string SaveAs;
    UICenterOnChild centerScript;

    void Awake ()
    {
        centerScript = GetComponent<UICenterOnChild>();
    }

    void Start()
    {
        StartCoroutine("initialize");
    }

    IEnumerator initialize()
    {
        yield return new WaitForEndOfFrame();

        // With no saved value the first child (index 0) is used; a saved index past the child
        // count makes GetChild throw.
        Transform newObj = transform.GetChild(PlayerPrefs.GetInt(SaveAs, 0));

        centerScript.CenterOn(newObj);

        yield return null;
    }

    public void SaveToPrefs()
    {
        int index = 0;
        foreach (Transform t in transform)
        {
            // Children are counted in transform order, so the index matches GetChild in
            // initialize; if no child is centered, nothing is saved.
            if (centerScript.centeredObject == t.gameObject)
            {
                PlayerPrefs.SetInt(SaveAs, index);
                return;
            }
            index++;
        }
    }
}

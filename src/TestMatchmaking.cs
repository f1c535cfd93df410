using UnityEngine;
using System.Collections.Generic;

public class TestMatchmaking : MonoBehaviour
{

    public List<LevelParams> availableLeels;
    public LevelParams randomLevel;

    public bool check;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	    // The inspector checkbox works as a one-shot button: it is cleared first and the results
	    // then appear in the inspector fields.
	    if (check)
	    {
	        check = false;

            availableLeels = Matchmaking.getAvailableLevels();
            randomLevel = Matchmaking.getRandomLevel();
	    }

	}
}

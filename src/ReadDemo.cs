using UnityEngine;

/// <summary>
/// Prints the parsed grid of the assigned CSV once at start.
/// </summary>
public class ReadDemo : MonoBehaviour {
	
	//load a CSV file
	public TextAsset csv;	
	
	//runs on start
	void Start() {

		//outputs a grid of data from the CSV file
		CSVReader.DebugOutputGrid( CSVReader.SplitCsvGrid(csv.text) );

	}
}

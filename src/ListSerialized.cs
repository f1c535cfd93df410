/*
 * Holds an inspector-editable list of movement animation entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListSerialized : MonoBehaviour {
	
	public List<MovementAnimationSerialized> list;
	
}

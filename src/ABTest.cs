/*
 * Serializable record of one A/B test holding its id, variant, dimension and two activity flags;
 * the parameterless constructor gives an inactive test named EMPTY_TEST with dimension -1.
 */
using UnityEngine;
using System;

[Serializable]
public class ABTest {

	public bool isActive;
	public bool isActiveForNew;
	public string id;
	public string variant;
	public int dimension = -1;

	public ABTest(string t_id, string t_variant, int t_dimension, bool active, bool activeForNew){
		this.id = t_id;
		this.variant = t_variant;
		this.dimension = t_dimension;
		this.isActive = active;
		this.isActiveForNew = activeForNew;
	}

	public ABTest(){
		id = "EMPTY_TEST";
		variant = "inactive";
		dimension = -1;
		isActive = false;
		isActiveForNew = false;
	}

}

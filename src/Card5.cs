/*
 * Fixes id 5 and territory range 1 on wake, without reading unit data.
 */
using UnityEngine;

public class Card5 : Card {
	
	void Awake () {
		id = 5;
		territoryRange = 1;
	}
	
}

using UnityEngine;

public class SoldierObject : CardObjects {

	// Use this for initialization
	public void Awake () {
		// Card id 1 from the unit data table.
		init(1);
	}
}

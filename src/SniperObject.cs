using UnityEngine;

public class SniperObject : CardObjects {

	// Use this for initialization
	public void Awake () {
		// Card id 16 from the unit data table.
		init(16);
	}
}

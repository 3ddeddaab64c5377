using UnityEngine;

public class JesterObject : CardObjects {

	// Use this for initialization
	public void Awake () {
		// Card id 2 from the unit data table.
		init(2);
	}
}

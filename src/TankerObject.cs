using UnityEngine;

public class TankerObject : CardObjects {

	// Use this for initialization
	public void Awake () {
		// Card id 5 from the unit data table.
		init(5);
	}
	
}

using UnityEngine;

public class LeaderObject : CardObjects {

	// Use this for initialization
	public void Awake () {
		// Card id 4 from the unit data table.
		init(4);
	}
	
}

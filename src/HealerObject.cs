using UnityEngine;

public class HealerObject : CardObjects {

	// Use this for initialization
	public void Awake () {
		// Card id 19 from the unit data table.
		init(19);
	}
}

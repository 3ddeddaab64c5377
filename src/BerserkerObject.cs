using UnityEngine;

public class BerserkerObject : CardObjects {
	
	public BerserkerObject () {}
	
	bool textureUpdated = false;
	
	// Use this for initialization
	public void Awake () {
		// Sets up this unit as card kind 3.
		init (3);	
	}
}

/*
 * A card with id 5, whose Awake sets territory and attack range 1 and sight range 2.
 */
using UnityEngine;

public class Card5Object : CardObjects {
	public Card5Object () {}
	// Use this for initialization
	public void Awake () {
		this.territoryRange = 1;
		this.attackRange = 1;
		this.sightRange = 2;
		this.id = 5;
	}
}

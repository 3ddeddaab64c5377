/*
 * An untimed flat damage-reduction modifier. Nonzero values are kept to a magnitude of at least
 * one, and the value applied on add is the one removed.
 */
using UnityEngine;

public class EftDmgRedMod : BaseEffectClass {
	public int dmgRedMod;
	public EftDmgRedMod (int power) : base() {
		dmgRedMod = power;
		this.eftName = "DmgRedMod";
		this.useTimer = false;
		Debug.Log ("created DmgRedMod " + power);
	}
	
	public override void OnAdd () {
		if (dmgRedMod != 0) {
			if (dmgRedMod > 0) dmgRedMod = Mathf.Max (1, dmgRedMod);
			else dmgRedMod = Mathf.Min (-1, dmgRedMod);
		}
		co.IncreaseDmgRed (dmgRedMod);
	}
	public override void OnRemove () {
		co.DecreaseDmgRed (dmgRedMod);
	}
}

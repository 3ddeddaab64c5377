/*
 * An untimed flat attack-damage modifier. The stored value is added on add and subtracted on
 * remove. Update defers to the base timer, which does nothing while useTimer is false.
 */
using UnityEngine;

public class EftDmgMod : BaseEffectClass {
	public int dmgMod;
	public EftDmgMod (int power) : base() {
		dmgMod = power;
		this.eftName = "DmgMod";
		this.useTimer = false;
		Debug.Log ("created DmgMod " + power);
	}
	
	public override void OnAdd () {
		// A nonzero value is held to a magnitude of at least one; zero passes through unchanged.
		if (dmgMod != 0) {
			if (dmgMod > 0) dmgMod = Mathf.Max (1, dmgMod);
			else dmgMod = Mathf.Min (-1, dmgMod);
		}
		co.IncreaseAtkDmgMod (dmgMod);
	}
	public override void OnRemove () {
		co.DecreaseAtkDmgMod (dmgMod);
	}
	
	public override void Update (float elapsedTime) {
		base.Update (elapsedTime);
	}
}

using UnityEngine;

public class EftDmgRedModFrac : BaseEffectClass {
	public float dmgRedModFrac;
	public EftDmgRedModFrac (float power) : base() {
		dmgRedModFrac = power;
		this.eftName = "DmgRedModFrac";
		this.useTimer = false;
		Debug.Log ("created DmgRedModFrac " + power);
	}
	
	public override void OnAdd () {
		if (dmgRedModFrac != 0) {
			// Fractions are kept to a magnitude of at most one, so a power of 0.2 stays 0.2; the
			// stored value is what removal subtracts.
			if (dmgRedModFrac > 0) dmgRedModFrac = Mathf.Min (1, dmgRedModFrac);
			else dmgRedModFrac = Mathf.Max (-1, dmgRedModFrac);
		}
		co.IncreaseDmgRedFrac (dmgRedModFrac);
	}
	public override void OnRemove () {
		co.DecreaseDmgRedFrac (dmgRedModFrac);
	}
}

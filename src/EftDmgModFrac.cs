/*
 * An untimed effect that turns a fraction of the card's current attack damage into a flat bonus at
 * add time. The same stored amount is removed later, even if attack damage has changed since.
 */
using UnityEngine;

public class EftDmgModFrac : BaseEffectClass {
	public float dmgModFrac;
	int dmgMod;
	public EftDmgModFrac (float power) : base() {
		dmgModFrac = power;
		this.eftName = "DmgPlusFrac";
		this.useTimer = false;
		Debug.Log ("created DmgPlusFrac " + this.dmgModFrac);
	}
	
	public override void OnAdd () {
		// Truncates toward zero, then clamps to at least 1 or at most -1. Example: 0.1 of 25 gives
		// 2, and -0.1 gives -2. A fraction of zero takes the else branch and gives -1.
		if (dmgModFrac > 0) dmgMod = Mathf.Max (1, (int)(co.GetAttackDmg() * dmgModFrac));
		else dmgMod = Mathf.Min (-1, (int)(co.GetAttackDmg() * dmgModFrac));
		co.IncreaseAtkDmgMod (dmgMod);
	}
	public override void OnRemove () {
		co.DecreaseAtkDmgMod (dmgMod);
	}
	
	public override void Update (float elapsedTime) {
		base.Update (elapsedTime);
	}
}

/*
 * An aura that adds a flat attack-damage bonus. The bonus is computed once on gaining power as a
 * truncated fraction of current attack damage, with a minimum of 1, and the same stored amount is
 * removed later.
 */
using UnityEngine;

public class AuraEftDmgPlusFrac : BaseAuraEffectClass {

	int dmgMod;
	float dmgModFrac;
	public AuraEftDmgPlusFrac (float power) : base() {
		dmgModFrac = power;
		this.rating = power;
		this.eftName = "AuraDmgPlusFrac";
	}
	protected override void AddEffects  () {
		// Example: a fraction of 0.15 on 20 damage gives (int)3.0 = 3.
		this.dmgMod = Mathf.Max (1,(int) (co.GetAttackDmg () * dmgModFrac));
		co.IncreaseAtkDmgMod (dmgMod);
	}
	protected override void RemoveEffects () {
		co.DecreaseAtkDmgMod (dmgMod);
	}
}

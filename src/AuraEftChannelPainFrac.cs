/*
 * An aura that raises the target card's damage-reduction fraction while it holds power. Each
 * Update it reads how far the target's "atkedAmt" counter has grown since the last read, and
 * damages the source card by the matching share.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuraEftChannelPainFrac : BaseAuraEffectClass {

	float dmgRedFrac;
	protected Dictionary<string, int> counterRef;
	public AuraEftChannelPainFrac (float power) : base() {
		counterRef = new Dictionary<string, int> ();
		dmgRedFrac = power;
		this.rating = power;
		this.eftName = "AuraDmgRedFrac";
	}
	public override bool IsStrongerThan (BaseAuraEffectClass compare) {
		// Returns false when the source card is the target itself; otherwise the source with more
		// HP is stronger.
		if (source.cardObject == co) return false;
		return source.cardObject.GetHP() > compare.source.cardObject.GetHP();
	}
	public void OnBidWin () {
		GetCoCounterValInt ("atkedAmt");
		base.OnBidWin ();
	}
	public override void Update (float elapsedTime) {
		// The first Update primes the baseline, so attacks counted before the aura arrived are not
		// charged.
		if (counterRef.Count == 0) GetCoCounterValInt ("atkedAmt");
		if (inPower) {
			int atkedAmt = GetCoCounterValInt ("atkedAmt");
			if (atkedAmt > 0) {
				// Example: with dmgRedFrac 0.25 and atkedAmt 30, the damage is round(30 × 0.25 /
				// 0.75) = 10.
				source.cardObject.Damage(Mathf.RoundToInt(atkedAmt * dmgRedFrac / (1-dmgRedFrac)),false);
				source.addVirtualEffects(co, this);
			}
		}
	}
	protected override void AddEffects  () {
		co.IncreaseDmgRedFrac (dmgRedFrac);
	}
	protected override void RemoveEffects () {
		co.DecreaseDmgRedFrac (dmgRedFrac);
	}
	/// <summary>
	/// Returns how much the counter grew since the last call for that key and records the new
	/// total. The first call returns the full counter value.
	/// </summary>
	protected int GetCoCounterValInt (string key) {
		int origVal = 0;
		int retVal = 0;
		counterRef.TryGetValue (key, out origVal);
		retVal = co.GetCounterValue (key) - origVal;
		counterRef [key] = retVal + origVal;
		return retVal;
	}
}

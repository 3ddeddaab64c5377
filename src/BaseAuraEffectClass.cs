/*
 * An untimed effect whose same-named instances compete on each card. On add it bids against the
 * entry in co.auraEffects, and only the winner has its effects applied. When the winner is
 * removed, it clears the slot and calls co.CallAuraBid so other auras can bid again. The source is
 * notified on every removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseAuraEffectClass: BaseEffectClass {
	public bool inPower;
	public float rating;
	public BaseAuraController source;
	public BaseAuraEffectClass () : base () {
		useTimer = false;
		inPower = false;
		this.isAura = true;
	}
//	Bidding For Power:
	public void BidForPower () {
		bool newEftBetter = true;
		BaseAuraEffectClass itsCurrentEffect;
		if (co.auraEffects.TryGetValue(name, out itsCurrentEffect)) {
			// The incumbent keeps power only when its rating is strictly greater, so a tie goes to
			// the newcomer.
			if (itsCurrentEffect.rating > this.rating) {
				newEftBetter = false;
			}else {
				itsCurrentEffect.OnBidLose ();
			}
		}
		if (newEftBetter) {
			co.auraEffects[name] = this;
			this.OnBidWin();
		}
	}
	public virtual bool IsStrongerThan (BaseAuraEffectClass compare) {
		return rating > compare.rating;
	}
	public override void OnAdd () {
		this.BidForPower ();
	}
	public void OnBidWin () {
		// The guard keeps AddEffects from stacking when an effect that already holds power wins
		// again.
		if (!inPower) AddEffects ();
		inPower = true;
	}
	public void OnBidLose () {
		if (inPower) RemoveEffects ();
		inPower = false;
	}
	public override void OnRemove () {
		if (inPower) {
			RemoveEffects ();
			inPower = false;
			co.auraEffects.Remove(name);
			//inform others
			co.CallAuraBid(name);
		}
		//inform source
		source.EffectRemoved(this,co);
		removeVisualEffects ();
	}
	public override void Update (float elapsedTime) {}
	protected virtual void AddEffects () {}
	protected virtual void RemoveEffects () {}
}

/*
 * An untimed effect that adds atkSpdMod to the card on add and subtracts it on remove.
 */
using UnityEngine;

public class EftSlow : BaseEffectClass {
	public float atkSpdMod;
	public EftSlow (float power) : base() {
		atkSpdMod = power;
		this.eftName = "Slow";
		this.useTimer = false;
		Debug.Log ("created Slow " + power);
	}
	
	public override void OnAdd () {
		co.IncreaseAtkSpdMod (atkSpdMod);
	}
	public override void OnRemove () {
		co.DecreaseAtkSpdMod (atkSpdMod);
        // The visual is removed only when the card reports no "Slow" ability effects, so a visual
        // shared with another slow stays while that slow remains.
        if(co.GetAbilityEffectsByName("Slow").Length == 0)
        {
            //remove visual effects
            removeVisualEffects();
        }
	}
	}

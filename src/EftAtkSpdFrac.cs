/*
 * An untimed effect that turns a fraction into a whole-percent attack-speed change: 0.15 becomes
 * 15. It applies the change through TweakAtkSpdMod on add and the negated stored value on remove.
 */
using UnityEngine;

public class EftAtkSpdFrac : BaseEffectClass {

	public float atkSpdFrac;
	private int atkSpdMod;
	public EftAtkSpdFrac (float power) : base() {
		atkSpdFrac = power;
		this.eftName = "atkSpdFrac";
		this.useTimer = false;
		Debug.Log ("created atkSpdFrac " + this.atkSpdFrac);
	}
	
	public override void OnAdd () {
		this.atkSpdMod = Mathf.RoundToInt(atkSpdFrac * 100f);
		co.TweakAtkSpdMod (atkSpdMod);
	}
	public override void OnRemove () {
		co.TweakAtkSpdMod (-atkSpdMod);
	}
	
	public override void Update (float elapsedTime) {
		
	}
}

using UnityEngine;

public class EftStun : BaseEffectClass {
	public EftStun () : base() { InitStun (); }
	
	/// <summary>
	/// Sets name, timer and useTimer; the constructor calls it.
	/// </summary>
	public void InitStun () {
		this.eftName = "Stun";
		this.timer = 5f;
		this.useTimer = true;
		Debug.Log ("created Stun");
	}
	public override void OnAdd (){
		// A counter so overlapping stuns each need their own removal before the unit is free.
		co.stunCount += 1;
	}
	public override void OnRemove () {
		co.stunCount -= 1;
	}
}

using UnityEngine;

public class EftStun : BaseEffectClass {
	public EftStun () : base() {}
	
	/// <summary>
	/// Name, timer and useTimer are set only here, not in the constructor.
	/// </summary>
	public void EftPlusFrac () {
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

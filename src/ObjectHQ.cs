/*
 * Sets up the HQ unit in Awake: tags it HQ, copies stats from unit data id 0 with no summon time,
 * and records GameplayController.HQCardSpawnInterval and the start time.
 */
using UnityEngine;

public class ObjectHQ : CardObjects {
	private GameObject timer;
	private Vector3 timerScreenPos;
	private bool cardReady;
	private float nextCardSpawnTime;
	private float HQStartTime;
	
	/// <summary>
	/// The CardObjects.Awake defaults for ranges and faction are not set here.
	/// </summary>
	public void Awake () {
		cardReady = false;
		gameObject.tag = "HQ";
		id = 0;
		unitData = UnitDataReader.GetUnit(id);
		if(unitData != null)
		{
			territoryRange = unitData.territoryRange;
			attackRange = unitData.attackRange;
			sightRange = unitData.sightRange;
			attackDmg = unitData.attackDmg;
			HPMax = unitData.HPMax;
			attackSpeed = unitData.attackSpeed;
			id = unitData.id;
			this.gameObject.name = unitData.name;
			nextTier = unitData.nextTier;
			territorySuperiority = unitData.territorySuperiority;
		}
			nextCardSpawnTime = GameplayController.HQCardSpawnInterval;
			HQStartTime = Time.time;
	}
	public void tappedAndSpawnCard(){
	}
	
	public void changeTexture() {
	}
	
}

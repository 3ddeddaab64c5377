/*
 * Shows a unit's health as two scaled bars facing the camera: hpBar for current health and
 * hpBarBase as a lagging or leading trail. Awake records the full scale. Start colours the bar by
 * the parent unit's faction. Update then runs whichever mode was chosen last. unitInit selects
 * animated health changes. setUnitSummoning hides hpBar and lets the base show summoning progress.
 */
using UnityEngine;

public class HealPointBar : MonoBehaviour {
	protected delegate void UpdateDelegate();
	
	private float 			MaxBar;
	private float 			floatSpeed = 0.01f;
	private float			currentFloat;
	private float 			nextFloat;
	private Transform		mainCameraTransform;

	private CardObjects		cardObject;

	private GameObject 		healthBar;
	private GameObject		healthBarBase;
	protected UpdateDelegate updateDelegate;

	// Use this for initialization
	void Awake () {
		healthBar = transform.Find("hpBar").gameObject;
		healthBarBase = transform.Find("hpBarBase").gameObject;
		// The full-health length is the x scale set on hpBar in the scene, and every ratio is
		// taken against it.
		MaxBar = healthBar.transform.localScale.x;
		currentFloat = nextFloat = MaxBar;
	}
	
	// set the bar color by faction
	void Start () {
		// The parent object must carry a CardObjects component, since both faction and summoning
		// progress come from it.
		cardObject = transform.parent.gameObject.GetComponent<CardObjects>();
		mainCameraTransform = Camera.main.transform;
		if(cardObject.GetFaction() == (int)Enum.player.player1){
			healthBar.transform.renderer.material.color = Color.green;
		}else{
			healthBar.transform.renderer.material.color = Color.red;
		}
	}

	// Update is called once per frame
	void Update () {
		// Copying the camera's rotation keeps the bar facing the view.
		transform.rotation = mainCameraTransform.rotation;
		if(updateDelegate != null){
			updateDelegate();
		}
	} 

	// ----------- update loop ------------------------
	protected void mainHPUpdate(){
		// hp indicator turn
		if(nextFloat < currentFloat){
			// Health fell: hpBar already jumped down, so the base shrinks by floatSpeed per frame
			// until it meets it. Example: MaxBar 1 and a ratio of 0.6 take 40 frames to go from 1
			// to 0.6.
			currentFloat = Mathf.Max(currentFloat - floatSpeed, nextFloat);
			healthBarBase.transform.localScale = new Vector3(currentFloat, healthBarBase.transform.localScale.y, healthBarBase.transform.localScale.z);
			// The x offset of 5 per unit of lost scale shifts the bar sideways as it shortens, so
			// it does not shrink about its centre.
			healthBarBase.transform.localPosition = new Vector3((currentFloat - MaxBar) * 5f, healthBarBase.transform.localPosition.y, healthBarBase.transform.localPosition.z);
		}else{
			// Health rose or is unchanged: the base already jumped to the target, and hpBar grows
			// toward it.
			currentFloat = Mathf.Min(currentFloat + floatSpeed, nextFloat);
			healthBar.transform.localScale = new Vector3(currentFloat, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
			healthBar.transform.localPosition = new Vector3((currentFloat - MaxBar) * 5f, healthBar.transform.localPosition.y, healthBar.transform.localPosition.z);
		}
	}

	protected void updateSummoningTime(){
		if(GameFlow.isGameRunning()){
			// In summoning mode the base shows summon progress directly, and currentFloat is not
			// touched.
			healthBarBase.transform.localScale = new Vector3(cardObject.getSummonRatioTime() * MaxBar, healthBarBase.transform.localScale.y, healthBarBase.transform.localScale.z);
			healthBarBase.transform.localPosition = new Vector3((cardObject.getSummonRatioTime() * MaxBar - MaxBar) * 5f, healthBarBase.transform.localPosition.y, healthBarBase.transform.localPosition.z);
		}
	}
	// --------------- $$ update loop -------------------

	public Vector3 getHealBarLocation(){
		return healthBar.transform.localPosition;
	}

	public void updateHPBar(float ratio){
		// Only the bar on the target's side moves at once. mainHPUpdate animates the other one, so
		// this change shows only while unitInit's mode is active.
		nextFloat = MaxBar * ratio;
		if(nextFloat < currentFloat){
			healthBar.transform.localScale = new Vector3(nextFloat, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
			healthBar.transform.localPosition = new Vector3((nextFloat - MaxBar) * 5f, healthBar.transform.localPosition.y, healthBar.transform.localPosition.z);	
		}else{
			healthBarBase.transform.localScale = new Vector3(nextFloat, healthBarBase.transform.localScale.y, healthBarBase.transform.localScale.z);
			healthBarBase.transform.localPosition = new Vector3((nextFloat - MaxBar) * 5f, healthBarBase.transform.localPosition.y, healthBarBase.transform.localPosition.z);
			
		}
	}

	public void unitInit(){
		updateDelegate = mainHPUpdate;
		healthBar.SetActiveRecursively(true);
	}

	public void setUnitSummoning(){
		updateDelegate = updateSummoningTime;
		healthBar.SetActiveRecursively(false);
	}
}

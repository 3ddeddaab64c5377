/*
 * Drives a placed unit on the hex map from summoning to death. Subclasses call init from Awake to
 * copy base stats from unit data. Start registers the unit with CardManager and resets runtime
 * state. For ordinary units, Start makes checkSpawnCompleted the frame step until the summon time
 * elapses, when setAppear switches it to mainUpdate. mainUpdate ticks effects and the attack
 * cooldown, then runs updateDelegate, which alternates between UpdateSearchTarget and
 * UpdateAttack. Damage, Heal and the effect, aura and counter methods are called from outside;
 * Kill unregisters the unit and destroys it after CommonLib.CardObjectDieTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
* This class represent all physical card object instances used to control the physical model
* Note that not all cards will appear on map as CardObject
*
*/
public partial class CardObjects : MonoBehaviour {

	//the following are card properties, all objects instances share the same properties
	protected int id;
	protected int territoryRange;
	protected int attackRange;
	protected int sightRange;
	protected int attackDmg;
	protected float attackSpeed;
	protected float dps;
	protected int HPMax;
	protected int faction;
	protected int territorySuperiority;
	protected int nextTier;
	/// <summary>
	/// Row returned by UnitDataReader.GetUnit in init; when it is null the stats keep their earlier
	/// values.
	/// </summary>
	protected Unit unitData;
	
	//the following are runtime/instance stuff,different instance have different content
	protected float attackCD;
	//remove_mod
	protected int attackDmgMod;
	/// <summary>
	/// Percent bonus to attack speed: GetModdedAttackSpeed scales the interval by 100/(100 + this),
	/// so 25 turns a 2 s interval into 1.6 s.
	/// </summary>
	protected int attackSpdModFrac;
	/// <summary>
	/// Flat seconds added to the base attack interval before the percent bonus is applied.
	/// </summary>
	protected float attackSpdMod;
	/// <summary>
	/// Flat amount subtracted from each counted hit before damageReductionFrac is applied.
	/// </summary>
	protected int damageReduction;
	protected float damageReductionFrac;

	protected int HP;
	protected CardObjects attackTarget;
	/// <summary>
	/// Set by setAppear when summoning ends; IsAttackable and StartAllActions read it.
	/// </summary>
	protected bool hasinit;
	/// <summary>
	/// Set by Kill so that mainUpdate's death check does not call Kill a second time.
	/// </summary>
	protected bool isDie;
	
	/// <summary>
	/// Seconds of summoning left; checkSpawnCompleted counts it down and getSummonRatioTime
	/// compares it with spawnWaitingMaxTime.
	/// </summary>
	protected float spawnWaitingTime;
	protected float spawnWaitingMaxTime;
	
	// Enemies chasing after current object
	protected List<CardObjects> m_listEnemy;
	
	//recording number of kills
	protected int m_killCount;
	/// <summary>
	/// Each setManipulationCalc call appends four arrays: distances to each player's generator, to
	/// each OBJECT_LOREHUB card, to each relic, and the territory tile indexes.
	/// </summary>
	protected List<int[]> m_manipulationCalc;
	// to determine whether this unit is a Generator, Vaktija, a relic, or just a common unit
	protected int m_objectType;
	
	/// <summary>
	/// mainUpdate updates every entry each frame and drops the ones that set removeMe.
	/// </summary>
	protected List<BaseEffectClass> effectList;
	public Dictionary<string,BaseAuraEffectClass> auraEffects; //keyed by the name of the aura,since there can only be one of each aura affecting the unit at any one time
	
	protected int unitBelongedToTileIndex;
	/// <summary>
	/// Tile indexes this unit influences, set by setTerritoryIndexes; setAppear registers the unit
	/// with each tile and Kill unregisters it.
	/// </summary>
	protected System.Collections.ArrayList territoryIndexes;
	protected delegate void UpdateDelegate();
	/// <summary>
	/// Combat step run by mainUpdate while not stunned: either UpdateSearchTarget or UpdateAttack.
	/// </summary>
	protected UpdateDelegate updateDelegate;
	/// <summary>
	/// Frame step run by Update: checkSpawnCompleted while summoning, mainUpdate afterwards, null
	/// when paused or dead.
	/// </summary>
	protected UpdateDelegate updateMainDelegate;
	protected GameObject model;
	protected GameObject HPBar;
	public	Material aiTexture;
	/// <summary>
	/// Named statistics such as killCt, atkedCt and healedAmt; created in Start outside the map
	/// editor, so the counter methods need Start to have run.
	/// </summary>
	private Dictionary<string,int> counters;
	
	public EffectStruct m_EffectStruct;
	public EffectStruct m_summoningEffect;
	protected EffectStruct m_dieEffectStruct;
	
    protected EffectStruct m_unitSummonedEffect;
	protected VisualEffectBase   m_summonScript;
	protected HealPointBar  m_hpBar;
	
	public int unitIdForMapEditor;
	/// <summary>
	/// While above zero, mainUpdate skips updateDelegate, so the unit neither searches for nor
	/// attacks a target.
	/// </summary>
	public int stunCount {get;set;}
	/// <summary>
	/// Each counted hit taken while this is above zero is dodged and uses up one.
	/// </summary>
	public int dodgeCount {get;set;}
	
	/// <summary>
	/// Defaults that stay in place when init finds no unit data; faction -1 stands for no player.
	/// </summary>
	public void Awake () {
		territoryRange = 1;
		attackRange = 1;
		sightRange = 1;
		faction = -1;
	}

	public void Start () {
			// Effect structs are initialised in every scene, the map editor included.
			m_EffectStruct.init(this.gameObject);
			m_summoningEffect.init(this.gameObject);
			
			// The die and summon-done effects are taken from CommonLib templates through CloneNew
			// rather than set in the inspector.
			m_dieEffectStruct = CommonLib.UnitDieEffectStruct.CloneNew();
			m_dieEffectStruct.init(this.gameObject);
			
            m_unitSummonedEffect = CommonLib.UnitSummonDoneEffect.CloneNew();
			m_unitSummonedEffect.init(this.gameObject);
			
		// Outside the map editor the unit joins the game; inside it, the unit only gets a
		// MapEditorUnits component.
		if(Application.loadedLevel != (int)Enum.scene.mapEditor)
		{
			CardManager.AddCard(this);
			
			attackDmgMod = 0; //remove_mod
			
			// Base damage per second of interval, e.g. 10 damage every 2 s gives 5.
			dps = attackDmg/attackSpeed;
			
			counters = new Dictionary<string,int>();
			attackTarget = null;
			HP = HPMax;
			stunCount = 0;
			
			//remove_mod
			attackSpdModFrac = 0;
			attackSpdMod = 0f;
			damageReduction = 0;
			damageReductionFrac = 0f;
			
			effectList = new List<BaseEffectClass>();
			auraEffects = new Dictionary<string,BaseAuraEffectClass>();
			
			m_listEnemy = new List<CardObjects>();
			
			// Counters record the state at placement time: the repeated-card count from the
			// owner's hand, and the tile's owner and state.
			if(faction != -1)
				counters["sameCardAsPrev"] = PlayerManager.getPlayer(faction).getHand().SameCardInRow();
			counters["prevTileOwner"] = HexGrid.GetTile(unitBelongedToTileIndex).GetOwner();
			counters["prevTileState"] = HexGrid.GetTile(unitBelongedToTileIndex).tileState;
			
			// set up updateDelegate
			if(attackDmg != 0 && updateDelegate == null)
				updateDelegate = new UpdateDelegate(UpdateSearchTarget);
			
			if(transform.FindChild("model") != null)
			{
				model = transform.FindChild("model").gameObject;
				if(model.animation["Idle_1"]!= null)
				{
					model.animation.CrossFade("Idle_1");
					model.animation.wrapMode = WrapMode.Loop;
				}
			}
			
			// Every unit except a relic needs a child named HP here, because FindChild returning
			// null makes the gameObject access throw.
			if(m_objectType != (int)Enum.objectType.OBJECT_RELIC) // relics have no HP bar
            	HPBar = transform.FindChild("HP").gameObject;
			
			
			// Ordinary units start a timed summon: a half-transparent model, a summoning HP bar
			// and checkSpawnCompleted as the frame step. Relics and HQs appear at once.
			if(m_objectType != (int)Enum.objectType.OBJECT_RELIC && m_objectType != (int)Enum.objectType.OBJECT_HQ)
			{
				
				if(faction == (int)Enum.player.player1)
				{
					//If spawned by boss faction AI, don't set texture and so is uninteractable
				}
				else
				{
					// Units not owned by player1 get aiTexture; setTexture ignores a null
					// material.
					setTexture(aiTexture);
				}
				
				if(HPBar)
					HPBar.GetComponent<HealPointBar>().setUnitSummoning();
				
				updateMainDelegate = new UpdateDelegate(checkSpawnCompleted);
				
				// The summon visual plays only when a type is set, and its pre-effect timings
				// depend on the owner's player type; setAppear removes the returned script.
				if(m_summoningEffect.m_Type != -1)
				{
					int playerType = PlayerManager.getPlayer(faction).getPlayerType();
					m_summoningEffect.m_PreEffect = CommonLib.getSummoningPreEffect(playerType);
					m_summoningEffect.m_PreTime = CommonLib.getSummoningPreTime(playerType);
					m_summoningEffect.m_PreYAxis = CommonLib.getSummoningPreYAxis(playerType);

					m_summoningEffect.initEffects(this, this, null);
					m_summonScript = EffectsManager.addEffects(m_summoningEffect);

				}
				// Half alpha marks the unit as still summoning; setAppear restores full alpha with
				// the toon shader.
				setTextureShader(model.transform, CommonLib.TransparentShader, 0.5f);
				
			}else{
				setAppear();
			}
		}else{
			if(this.gameObject.GetComponent<MapEditorUnits>() == null)
				this.gameObject.AddComponent<MapEditorUnits>();
		}
		
		//relics are not rotated
			if(m_objectType != (int)Enum.objectType.OBJECT_RELIC)
			{
				Vector3 rotatedEuler = transform.eulerAngles;
				// player1 units face HexGrid.facingDirection + 90 degrees, while others face 180
				// degrees further round.
				if(faction == (int)Enum.player.player1)
				{
					rotatedEuler.y = HexGrid.facingDirection+90;
				}
				else
				{
					rotatedEuler.y =  HexGrid.facingDirection + 180 + 90;
				}
				transform.localEulerAngles = rotatedEuler;
			}
	}
	
	/// <summary>
	/// Runs from subclass Awake with the card id, so the stats are in place before Start derives
	/// dps and HP from them.
	/// </summary>
	public virtual void init(int cardId) {
		
		unitData = UnitDataReader.GetUnit(cardId);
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
			// The summon countdown starts full, and the maximum is kept for getSummonRatioTime.
			spawnWaitingTime = unitData.summonPrepareTime;
			spawnWaitingMaxTime = spawnWaitingTime;
		}
	}
	
	/// <summary>
	/// Ends summoning. Start calls it for relics and HQs, and checkSpawnCompleted calls it when the
	/// timer runs out.
	/// </summary>
	public void setAppear()
	{
		hasinit = true; //mark the unit as complete
		
		//set unit's model color to original and set its hp bar to be shown
		if(HPBar)
			HPBar.GetComponent<HealPointBar>().unitInit();
		if(model)
		{
			if(model.animation["Idle_1"] != null)
			{
				model.animation.CrossFade("Idle_1");
				model.animation.wrapMode = WrapMode.Loop;
			}
			setTextureShader(model.transform, CommonLib.ToonShader, 1.0f);
		}
		// Start calculations
		updateMainDelegate = new UpdateDelegate(mainUpdate);
		
		// Non-relic units add their territory to the owner's influence and register with each
		// tile, so territoryIndexes must be set before this runs.
		if(m_objectType!= (int)Enum.objectType.OBJECT_RELIC)
		{
			//a plot of code that influences territory
			PlayerManager.getPlayer(faction).UpdateTerritoryInfluence(territoryIndexes);
			for(int i=0; i<territoryIndexes.Count;i++)
			{
				HexGrid.GetTile((int)territoryIndexes[i]).AddInfluencingUnit(this);
			}
			
			// The summoning visual is removed once; setting the field to null stops a second
			// removal.
			if(m_summonScript != null){
				m_summonScript.removeVisualEffect();
				m_summonScript = null;
			}
			
			if(m_objectType != (int)Enum.objectType.OBJECT_HQ)
			{
				m_unitSummonedEffect.initEffects(this, this, null);
				EffectsManager.addEffects(m_unitSummonedEffect);
			}else{
				// For player1's HQ, the main camera moves to 0.15 above the HQ and 0.05 back in x
				// and z.
				if(faction == (int)Enum.player.player1){
					MouseCameraControl scriptHandle = (Camera.mainCamera.GetComponent<MouseCameraControl>());
					Vector3 goPosition = gameObject.transform.position;
					Camera.mainCamera.transform.position = new Vector3(goPosition.x - 0.05f, gameObject.transform.position.y + 0.15f, gameObject.transform.position.z - 0.05f);
				}
			}
		}
	}
	
	private void setTexture(Material newMat)
	{
		if(newMat == null)
			return;
		setTexture(transform.Find("model"), newMat);
	}
	
	private void setTexture(string path)
	{
		Material a = (Material)Resources.Load(path);
		setTexture(a);
	}
	
	/// <summary>
	/// Recurses through all descendants, but not obj itself, and gives each renderer the material.
	/// </summary>
	private void setTexture(Transform obj, Material mat)
	{
		foreach(Transform child in obj)
		{
			if(child.renderer != null)
			{
				child.renderer.material = mat;
			}
			setTexture(child, mat);
		}
	}
	
	/// <summary>
	/// Walks the hierarchy the same way as setTexture, swapping the shader and changing only the
	/// alpha of each material colour.
	/// </summary>
	private void setTextureShader(Transform obj, Shader _shader, float _alpha)
	{
		foreach(Transform child in obj)
		{
			if(child.renderer != null)
			{
				child.renderer.material.shader = _shader;
				Color tempColor = child.renderer.material.color;
				tempColor.a = _alpha;
				child.renderer.material.color = tempColor;
			}
			setTextureShader(child, _shader, _alpha);
		}
	}
	
	public bool HasInit()
	{
		return hasinit;
	}
	
	/// <summary>
	/// The list never holds the effect twice, but every call still binds it to this unit and calls
	/// OnAdd.
	/// </summary>
	public void AddEffect(BaseEffectClass eft)
	{
		if(effectList == null) { Debug.LogError("effectList null. auraEffects is |"+auraEffects+"|"); Debug.Log(dps);}
		if(!effectList.Contains(eft))
			effectList.Add(eft);
		eft.co = this;
		eft.OnAdd();
	}
	
	/// <summary>
	/// OnRemove and unbinding happen only if the effect was in the list; the return value says
	/// whether it was.
	/// </summary>
	public bool RemoveEffect(BaseEffectClass eft)
	{
		bool ret = effectList.Contains(eft);
		if(ret)
		{
			effectList.Remove(eft);
			eft.OnRemove();
			eft.co = null;
		}
		return ret;
	}
	
	public BaseEffectClass[] GetAbilityEffectsByName(string val)
	{
		List<BaseEffectClass> ret = new List<BaseEffectClass>();
		foreach(BaseEffectClass eft in effectList)
		{
			if(eft.name == val)
				ret.Add(eft);
		}
		return ret.ToArray();
	}
	
	public void AddKillCount()
	{
		this.AddCounterValue("killCt",1);
		PlayerManager.getPlayer(faction).AddCounterValue("killCt",1);
	}
	
	/// <summary>
	/// Re-elects the strongest aura with this name. Each matching aura effect is compared with the
	/// current holder, and the winner gets OnBidWin and the auraEffects slot while the loser gets
	/// OnBidLose. With A then B where B.IsStrongerThan(A), A wins first and then loses to B.
	/// </summary>
	public void CallAuraBid(string aura)
	{
		BaseAuraEffectClass m;
		BaseAuraEffectClass current = null;
		auraEffects.TryGetValue(aura, out current);
		foreach(BaseEffectClass eft in effectList)
		{
			if(eft.isAura && eft.name == aura)
			{
				m = (BaseAuraEffectClass)eft;
				if(current == null || m.IsStrongerThan(current))
				{
					if(current != null) current.OnBidLose();
					m.OnBidWin();
					auraEffects[aura] = m;
					current = m;
				}
			}
		}
	}
	
	public int CountEftName(string nameC)
	{
		int ctr = 0;
		foreach(BaseEffectClass eft in effectList)
		{
			if(eft.name == nameC)
				ctr++;
		}
		return ctr;
	}
	
	
	public bool Damage(int dmg)
	{
		return Damage(dmg,true);
	}
	
	/// <summary>
	/// Returns true only for the hit that takes HP from above zero to zero.
	/// </summary>
	public bool Damage(int dmg, bool countHit)
	{
		bool isDie = false;
		
		if(dmg < 0)
		{
			Heal(dmg);
			return isDie;
		}
		
		// Dodges apply only to counted hits; uncounted hits skip both dodge and reduction.
		if(dodgeCount > 0)
		{
			if(countHit)
			{
				Debug.Log("DODGED!");
				dodgeCount--;
				return isDie;
			}
		}

		// Only for cards (non-noncombat)
		if (countHit)
		{
			dmg = GetDamageAfterReduction(dmg);
		}
		
		int ori = HP;
		HP -= dmg;
		// HP is clamped at zero, and a hit on a unit already at zero does not report a second
		// death.
		if(HP <= 0)
		{
			HP = 0;
			if(ori > 0)
				isDie = true;
		}
			
		if(HPBar!=null)
			HPBar.GetComponent<HealPointBar>().updateHPBar((float)HP/(float)HPMax);
		if(countHit)
			AddCounterValue("atkedCt",1);
		// atkedAmt adds the damage after reduction, and it does so for uncounted hits too.
		AddCounterValue("atkedAmt",dmg);

		return isDie;
	}

	/// <summary>
	/// Flat reduction first, then the fraction, then a floor of zero: 10 damage with reduction 2
	/// and fraction 0.25 gives round(8 × 0.75) = 6.
	/// </summary>
	private int GetDamageAfterReduction(int dmg)
	{
		dmg -= damageReduction;
		dmg = Mathf.RoundToInt(dmg * (1-damageReductionFrac));

		return Mathf.Max(0,dmg);
	}
	
	/// <summary>
	/// HP is capped at HPMax, but the full amount is still counted in healedAmt.
	/// </summary>
	public void Heal(int heal)
	{
		HP += heal;
		if(HP > HPMax)
			HP = HPMax;
		if(HPBar!=null)
			HPBar.GetComponent<HealPointBar>().updateHPBar((float)HP/(float)HPMax);
		AddCounterValue("healedCt",1);
		AddCounterValue("healedAmt",heal);
	}
	
	/// <summary>
	/// A missing key starts from the added value.
	/// </summary>
	public void AddCounterValue(string key, int val)
	{
		int ori = 0;
		if(counters.TryGetValue(key, out ori))
		{
			counters[key] = ori + val;
		}else{
			counters[key] = val;
		}
	}
	
	/// <summary>
	/// Reading a missing key also stores 0 under it.
	/// </summary>
	public int GetCounterValue(string key)
	{
		int val = 0;
		if(counters.TryGetValue(key, out val))
			return val;
		
		counters[key] = val;
		return val;
	}

	/// <summary>
	/// Also registers this unit as the tile's occupant.
	/// </summary>
	public void setTileIndexForUnit(int index)
	{
		unitBelongedToTileIndex = index;
		HexGrid.GetTile(index).unitInTile = this;
	}
	
	public int getTileIndexForUnit()
	{
		return unitBelongedToTileIndex;
	}
	
	public int getTerritoryRange()
	{
		return territoryRange;
	}
	
	public int getAttackRange()
	{
		return attackRange;
	}
	
	public CardObjects GetAttackTarget()
	{
		return attackTarget;
	}
	
	// Attack the given card from now on: it is told who attacks it, and the update switches to
	// attacking, which drops the target again when it is no longer attackable.
	public void SetAttackTarget(CardObjects target)
	{
		attackTarget = target;
		target.add_attacker(this);
		updateDelegate = new UpdateDelegate(UpdateAttack);
	}
	
	public int GetCardCode()
	{
		return id;
	}
	
	public int GetAttackDmg()
	{
		return attackDmg;
	}

	public float GetDps()
    {
        return dps;
    }

	public int GetFaction()
	{
		return faction;
	}

	public int GetHP()
	{
		return HP;
	}
	
	public int GetHPMax()
	{
		return HPMax;
	}
	
	/// <summary>
	/// Integer percent rounded down: 37 of 120 HP gives 30, and an HPMax of 0 reports 100.
	/// </summary>
	public int GetHPPercent()
	{
		if(HPMax == 0)
			return 100;
		return HP*100/HPMax;
	}

	//remove_mod
	public float GetModdedAttackSpeed()
	{
		// Attack interval in seconds: base plus flat mod, scaled by 100/(100 + percent) and never
		// below 0.1. For example, 2 + 0.5 with 25 gives 2.5 × 0.8 = 2.
		float tempRet = attackSpeed + attackSpdMod;
		return Mathf.Max(0.1f, tempRet*(100f/(100+attackSpdModFrac)));
	}
	
	public int GetModdedAttackDmg()
	{
		return Mathf.Max(0, attackDmg + attackDmgMod);
	}

	public int GetTerritorySuperiority()
	{
		return territorySuperiority;
	}

	public bool IsAttackable()
	{
		if(HP <= 0 || !hasinit) return false;
		return true;
	}
	
	public bool IsStun()
	{
		return stunCount > 0;
	}

	public void IncreaseDmgRed(int val)
	{
		damageReduction += val;
	}

	public void DecreaseDmgRed(int val)
	{
		damageReduction -= val;
	}

	public void IncreaseDmgRedFrac(float val)
	{
		damageReductionFrac += val;
	}

	public void DecreaseDmgRedFrac(float val)
	{
		damageReductionFrac -= val;
	}

	//remove_mod
	public void IncreaseAtkDmgMod(int val)
	{
		attackDmgMod+= val;
		// Keeps dps in step with the modified damage and interval.
		dps = (attackDmgMod+attackDmg)/GetModdedAttackSpeed();
	}
	
	public void DecreaseAtkDmgMod(int val)
	{
		attackDmgMod-= val;
		dps = (attackDmgMod+attackDmg)/GetModdedAttackSpeed();
	}

	//remove_mod
	public void TweakAtkSpdMod(int val)
	{
		attackSpdModFrac += val;
		dps = (attackDmgMod+attackDmg)/GetModdedAttackSpeed();
		// A shorter interval also caps the running cooldown, so a pending attack does not wait
		// longer than the new interval.
		attackCD = Mathf.Min(GetModdedAttackSpeed(), attackCD);
	}

	public void IncreaseAtkSpdMod(float val)
	{
		attackSpdMod += val;
		dps = GetModdedAttackDmg()/GetModdedAttackSpeed();
	}
	
	public void DecreaseAtkSpdMod(float val)
	{
		attackSpdMod -= val;
		dps = GetModdedAttackDmg()/GetModdedAttackSpeed();
	}

	/// <summary>
	/// Needs model to be set, because its animation is stopped further down.
	/// </summary>
	public void Kill()
	{
		
		isDie = true; //mark card as dead
		
		CardManager.RemoveCard(this);
		if(attackTarget)
			attackTarget.remove_attacker(this);
		// Every enemy attacking this unit is credited with the kill.
		foreach(CardObjects enemy in m_listEnemy)
		{
			enemy.newKill();
		}
		HexGrid.GetTile(unitBelongedToTileIndex).tileOccupied = false;
		HexGrid.GetTile(unitBelongedToTileIndex).unitInTile = null;
		
		if(territoryIndexes != null)
			for(int i=0; i< territoryIndexes.Count;i++)
			{
				HexGrid.GetTile((int)territoryIndexes[i]).RemoveInfluencingUnit(this);
			}
		HPBar = null;
		model.animation.Stop();
		updateMainDelegate = null;
		gameObject.SetActiveRecursively(false); //deactivate the unit and all its children
		
		m_dieEffectStruct.initEffects(this, this, null);
		EffectsManager.addEffects(m_dieEffectStruct);
		
		Invoke("onUnitFadeOff", CommonLib.CardObjectDieTime);

	}
	protected void onUnitFadeOff()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Runs for every destroy path, not only Kill; when an HQ is destroyed, GameFlow is told its
	/// faction.
	/// </summary>
	void OnDestroy()
	{
		CardManager.RemoveCard(this);
		GameAIManager.UnitDestroyed();
		
		//in case of generator been destroyed
		if(m_objectType == (int)Enum.objectType.OBJECT_HQ)
			GameFlow.onGeneratorDestroy(GetFaction());
	}
	
	
	public void OnTierUp()
	{
	}

	public void setAttackRange(int range)
	{
		attackRange = range;
	}
	
	public void SetFaction(int fact)
	{
		Debug.LogWarning("set faction to " + fact);
		faction = fact;
	}
	
	public int getSightRange()
	{
		return sightRange;
	}
	
	public void setSightRange(int range)
	{
		sightRange = range;
	}
	
	public void setTerritoryIndexes(System.Collections.ArrayList indexes)
	{
		territoryIndexes = indexes;
	}
	
	
	/// <summary>
	/// Each frame, in order: cooldown tick, effects, combat step unless stunned, idle animation
	/// restart, then the death check.
	/// </summary>
	protected  void mainUpdate()
	{
		attackCD -= Time.deltaTime;
		// The cooldown is clamped at zero, so a long idle spell does not bank extra attacks.
		if(attackCD < 0)
			attackCD = 0;
		
		BaseEffectClass m;
		// The index advances only when the current effect stays, so a removal does not skip the
		// next effect.
		for(int i = 0; i < effectList.Count;)
		{
			m = effectList[i];
			
			m.Update(Time.deltaTime);
			
			if(m.removeMe)
			{
				effectList.RemoveAt(i);
				m.OnRemove();
			}else{
				i++;
			}
		}

		if(!IsStun())
		{
			if(updateDelegate != null)
				updateDelegate();
		}
		
		if(attackTarget != null && attackTarget.gameObject.renderer != null)
			attackTarget.gameObject.renderer.material.color = Color.white;
		
		if(effectList == null)
		   Debug.LogError("effectList is null!! "+effectList);
		
		if(model != null)
		{
			if(!model.animation.isPlaying && model.animation["Idle_1"] != null)
			{
				model.animation.CrossFade("Idle_1");
				model.animation.wrapMode = WrapMode.Loop;
			}
		}
		
		// Death from any source is handled here; isDie, which Kill sets, stops this from
		// repeating.
		if(HP <= 0 && !isDie)
		{
			Kill();
			return;
		}
	}
	
	/// <summary>
	/// Runs each frame while summoning; StopAllActions pauses the countdown.
	/// </summary>
	protected void checkSpawnCompleted()
	{
		spawnWaitingTime -= Time.deltaTime;
		if(spawnWaitingTime <= 0)
			setAppear();
	}
	
	void Update () {
		if(updateMainDelegate != null)
			updateMainDelegate();
	}

	/// <summary>
	/// A missing, dead or still-summoning target is dropped and the unit goes back to searching;
	/// otherwise it attacks whenever the cooldown has run out.
	/// </summary>
	private void UpdateAttack()
	{
		if(attackTarget == null || !attackTarget.IsAttackable())
		{
			attackTarget = null;
			updateDelegate = new UpdateDelegate(UpdateSearchTarget);
			return;
		}
		
		if (attackCD <= 0)
		{
			attackCD += GetModdedAttackSpeed();
			
			//play visual effect
			int dmg = Mathf.Max(GetModdedAttackDmg(),0);
			// This step changes no HP; the damage and a true flag go to the attack effect as
			// strings.
			m_EffectStruct.initEffects(this, attackTarget, new string[]{dmg.ToString(), "true"});
			EffectsManager.addEffects(m_EffectStruct);
			
			if(model != null && model.animation["Attack_1"] != null)
			{
				model.animation.CrossFade("Attack_1");
				model.animation.wrapMode = WrapMode.Once;
			}
			
			Vector3 diff = attackTarget.transform.position - transform.position;
			// Atan2(x, z) gives the yaw in degrees measured from +z, so the unit turns to face the
			// target.
			float rotAngle = Mathf.Atan2(diff.x, diff.z)*Mathf.Rad2Deg;
			
			Vector3 rotatedEuler = transform.eulerAngles;
			rotatedEuler.y = rotAngle;
			transform.eulerAngles = rotatedEuler;
			
			AddCounterValue("atkCt",1);
			AddCounterValue("atkDmg",Mathf.Max(GetModdedAttackDmg(),0));
			counters["attackTargetTile"] = attackTarget.getTileIndexForUnit();
		}
	}

	// Automatic selection of a target among enemy cards in attack range
	private void UpdateSearchTarget()
	{
		CardObjects[] sames = CardManager.GetCardsInRange(this, attackRange);
		if(sames == null) return;
		CardObjects closest = null;
		
		// -1 means no candidate yet. With A at range 2 and 50 HP and B at range 2 and 30 HP, B
		// wins; C at range 1 beats both whatever its HP, and ties keep the earlier card.
		int leastDist = -1;
		int leastHP = -1;
		
		for(int i=0; i<sames.Length;i++)
		{
			if(sames[i].GetFaction() != faction && sames[i].IsAttackable())
			{
				int rangeToCard = CardManager.GetRangeBetweenCards(this, sames[i]);
				int cHP = sames[i].GetHP();
				// Picks the nearest target; at equal distance the one with the least HP.
				if(leastDist == -1 || rangeToCard <= leastDist)
				{
					if(leastHP == -1 || rangeToCard < leastDist || cHP < leastHP)
					{
						leastDist = rangeToCard;
						leastHP = cHP;
						closest = sames[i]; //set the closest card
					}
				}
			}
		}
		if(closest != null)
		{
			// SetAttackTarget switches updateDelegate to UpdateAttack.
			SetAttackTarget(closest);
		}
	}
	
	public int getHP()
	{
		return HP;
	}
	
	// Enemies
	public void add_attacker(CardObjects enemy)
	{
		if(!m_listEnemy.Contains(enemy))
			m_listEnemy.Add(enemy);
	}
	
	// Enemies
	public void remove_attacker(CardObjects enemy)
	{
		if(m_listEnemy.Contains(enemy))
			m_listEnemy.Remove(enemy);
	}
	
	public void newKill()
	{
		m_killCount++;
	}
	
	public int getKillCount()
	{
		return m_killCount;
	}
	
	//get the object type of this card, generator, relic, or just common units
	public int objectType()
	{
		return m_objectType;
	}
	
	//used by the game player manager to deploy different type of unit
	public void setObjectType(int objectType)
	{
		m_objectType = objectType;
	}

	public bool UnderAttack()
	{
		return m_listEnemy.Count > 0;
	}
	
	public CardObjects[] getEnemyList()
	{
		return m_listEnemy.ToArray();
	}
	
	//to calculate the territory manipulation for this card and give it to the managers, exactly called when the card is added to the territory
	public void setManipulationCalc()
	{
		if(m_manipulationCalc == null)
			m_manipulationCalc = new List<int[]>();
		
		List<int> dist = new List<int>();
		//find all distance to the generator
		CardObjects generator;
		for(int k = 0; k < PlayerManager.playerAmount; k++)
		{
			generator = PlayerManager.getPlayer(k).get_generator();
			// A player without a generator gets a distance of 0.
			if(generator == null)
			{
				dist.Add(0);
			}else{
				dist.Add(CardManager.GetRangeBetweenGo(this.gameObject, generator.gameObject));
			}
		}
		
		//stores each distance to the opposite player's generator
		m_manipulationCalc.Add(dist.ToArray());
		dist = new List<int>();
		
		//find all distances to vaktijas and relics
		CardObjects[] objectArray = CardManager.GetCardsOfType((int)Enum.objectType.OBJECT_LOREHUB);
		foreach(CardObjects vkt in objectArray)
		{
			dist.Add(CardManager.GetRangeBetweenGo(this.gameObject, vkt.gameObject));
		}
		
		//stores each distance to the vaktija
		m_manipulationCalc.Add(dist.ToArray());
		dist = new List<int>();
		
		objectArray = CardManager.GetCardsOfType((int)Enum.objectType.OBJECT_RELIC);
		for(int i=0; i<objectArray.Length; i++)
		{
			dist.Add(CardManager.GetRangeBetweenGo(this.gameObject, objectArray[i].gameObject));
		}
		
		//stores the distance to the relics
		m_manipulationCalc.Add(dist.ToArray());
		
		// territoryIndexes must be set and hold only ints, or this cast throws.
		m_manipulationCalc.Add((int[])territoryIndexes.ToArray(typeof(int)));
		
		GameAIManager.newCardsIn(faction);
	}
	
	public int[][] getManipulationCalc()
	{
		return m_manipulationCalc.ToArray();
	}
	
	/// <summary>
	/// Clears only the frame step, so updateDelegate survives and StartAllActions resumes summoning
	/// or main update depending on hasinit.
	/// </summary>
	public virtual void StopAllActions()
	{
		updateMainDelegate = null;
	}
	public virtual void StartAllActions()
	{
		if(hasinit)
			updateMainDelegate = new UpdateDelegate(mainUpdate);
		else
			updateMainDelegate = new UpdateDelegate(checkSpawnCompleted);
	}
	/// <summary>
	/// Replaces the root renderer's material; a null material is ignored.
	/// </summary>
	protected void changeTexture(Material mat)
	{
		if(mat == null)
			return;
		gameObject.renderer.material = mat;
	}
	public float getSummonRatioTime()
	{
		// Goes from 0 at the start of summoning to 1 at the end: a 3 s maximum with 0.75 s left
		// gives 0.75. It can pass 1, because the countdown can go below zero.
		return (spawnWaitingMaxTime - spawnWaitingTime) / spawnWaitingMaxTime;
	}
}

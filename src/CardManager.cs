/*
 * Keeps a registry of card objects, filled by AddCard and emptied by RemoveCard, and answers
 * queries over it: cards in range, by faction, by type, and grouped for the AI. Every static
 * method uses the first instance stored in Awake, so one must exist before any call. Range turns
 * planar distance into tile steps using GameplayController's vertical and horizontal spacing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardManager : MonoBehaviour {
	protected static CardManager cardManager;
	private List<CardObjects> cardObjects;

	public static void AddCard (CardObjects co) {
		cardManager.cardObjects.Add (co);
	}
	
	/// <summary>
	/// co itself is included, at distance 0. This query returns null when nothing matches, while
	/// the others return an empty array.
	/// </summary>
	public static CardObjects [] GetCardsInRange(CardObjects co, int range) {
		List<CardObjects> retVal = null;
		Vector3 pos1, pos2;
		pos1 = co.transform.position;
		// y is zeroed so height differences don't count toward range.
		pos1.y = 0;
		int rangeFromAToB = 0;
		float originDis;
		foreach (CardObjects c in cardManager.cardObjects) {
				pos2 = c.transform.position;
				pos2.y = 0;
				originDis = Vector3.Distance(pos1,pos2);
				// Counts whole vertical spacings and then adds the remainder over horizontal
				// spacing. The 0.0001 nudge keeps exact multiples from flooring one short.
				// Example: vertical 1, horizontal 0.5, distance 2.6 gives 2 + floor(0.6 / 0.5) =
				// 3.
				rangeFromAToB = (int) Mathf.Floor(originDis / GameplayController.spaceBetweenTilesVertical + 0.0001f);
				rangeFromAToB += (int)Mathf.Floor(originDis % GameplayController.spaceBetweenTilesVertical / GameplayController.spaceBetweenTilesHorizontal);
				if (rangeFromAToB <= range) {
					//if object is within range then add to array to return.
					if (retVal == null) retVal = new List<CardObjects>();
					retVal.Add(c);
				}
		}
		if (retVal != null) return retVal.ToArray ();
		return null;
	}
	
	/// <summary>
	/// Matches on faction alone, so relics and lore hubs of that faction are included.
	/// </summary>
	public static CardObjects [] GetCardsOfFaction(int faction) {
		List<CardObjects> retVal = new List<CardObjects>();
		foreach (CardObjects co in cardManager.cardObjects) {
			if(co.GetFaction() == faction){
				retVal.Add(co);
			}
		}
		return retVal.ToArray();
	}
	
	public static CardObjects [] GetCardsNotOfFaction(int faction) {
		List<CardObjects> retVal = new List<CardObjects>();
		foreach (CardObjects co in cardManager.cardObjects) {
			if (co.GetFaction () != faction) {
				retVal.Add (co);			
			}
		}
		return retVal.ToArray();
	}
	
	/// <summary>
	/// Each card lands in exactly one of the four arrays.
	/// </summary>
	public static CardObjects[][] GetAICalcInfo(int aiFaction){
		List<CardObjects> myCards = new List<CardObjects>();
		List<CardObjects> otherCards = new List<CardObjects>();
		List<CardObjects> relics = new List<CardObjects>();
		List<CardObjects> loreHubs = new List<CardObjects>();
		List<CardObjects> towers = new List<CardObjects>();
		List<CardObjects[]> retVal = new List<CardObjects[]>();
		foreach (CardObjects co in cardManager.cardObjects) {
			// Type is checked before faction, so relics and lore hubs are never counted as either side's
			// units.
			if (co.objectType() == (int)Enum.objectType.OBJECT_RELIC) {
				relics.Add(co);
			}else if(co.objectType() == (int)Enum.objectType.OBJECT_LOREHUB){
				loreHubs.Add(co);
			}else if (co.GetFaction () == aiFaction) {
				myCards.Add(co);
			}else {
				otherCards.Add(co);
			}
		}
		// Order matters to callers: own units, others, relics, lore hubs.
		retVal.Add(myCards.ToArray());
		retVal.Add(otherCards.ToArray());
		retVal.Add(relics.ToArray());
		retVal.Add(loreHubs.ToArray());
		
		return retVal.ToArray ();
	}
	
	public static CardObjects [] GetCardsOfType (int type) {
		List<CardObjects> retVal = new List<CardObjects> ();
		foreach (CardObjects co in cardManager.cardObjects) {
			if (type == co.objectType()) {
				retVal.Add(co);
			}
		}
		return retVal.ToArray ();
	}

	public static CardObjects [] GetAllCards () {
		// Returns a copy, so callers changing the array don't change the registry.
		return cardManager.cardObjects.ToArray ();
	}
	public static int GetRangeBetweenCards(CardObjects co1, CardObjects co2){
		Vector2 pos1,pos2;
		pos1 = new Vector2( co1.transform.position.x ,co1.transform.position.z);
		pos2 = new Vector2( co2.transform.position.x ,co2.transform.position.z);
		return GetRangeBetweenPoints(pos1, pos2);
	}
	/// <summary>
	/// Same tile formula as GetCardsInRange, but without the 0.0001 nudge.
	/// </summary>
	public static int GetRangeBetweenPoints(Vector2 pos1, Vector2 pos2){
		float originDis = Vector2.Distance(pos1,pos2);
		int rangeFromAToB = (int) Mathf.Floor(originDis / GameplayController.spaceBetweenTilesVertical);
		rangeFromAToB += (int)Mathf.Floor(originDis % GameplayController.spaceBetweenTilesVertical / GameplayController.spaceBetweenTilesHorizontal);
        return rangeFromAToB;
	}
	public static int GetRangeBetweenGo(GameObject go1, GameObject go2){
		Vector2 pos1,pos2;
		pos1 = new Vector2( go1.transform.position.x ,go1.transform.position.z);
		pos2 = new Vector2( go2.transform.position.x ,go2.transform.position.z);
		return GetRangeBetweenPoints(pos1, pos2);
	}
	
	public static void RemoveCard (CardObjects co) {
		cardManager.cardObjects.Remove(co);
	}

	public void Awake () {
		// Only the first instance becomes the static manager; a later instance still builds its
		// own list.
		if (cardManager == null)		
			cardManager = this;
		cardObjects = new List<CardObjects> ();
	}

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	protected void OnDestroy () {
	}
	
	/// <summary>
	/// Calls StopAllActions on every registered card; startAllCardObjectsAction below reverses it
	/// with StartAllActions.
	/// </summary>
	public static void stopAllCardObjectsAction(){
		foreach(CardObjects c in cardManager.cardObjects){
			c.StopAllActions();
		}
	}
	
	public static void startAllCardObjectsAction(){
		foreach(CardObjects c in cardManager.cardObjects){
			c.StartAllActions();
		}
	}
}

/*
 * Card bound to unit id 22 that begins showing its locked bullet texture. It uses Card's
 * state-to-texture mapping but does not notify CardDeckUi. Its unlock cost can grow up to a cap.
 */
using UnityEngine;

public class LegendaryCard : Card {

	// Use this for initialization
	void Awake () {
		init(22);
	}
	
	void Start () {
		cardGUITexture.texture = cardBulletLockedTexture;
	}
	
	protected override void refreshCardState()
	{
		if(!cardCostText)
			return;
		
		switch (cardState)
		{
		case Enum.cardState.unlocked:
			cardGUITexture.texture = cardBulletTexture;
			cardCostText.enabled = false;
			break;
		case Enum.cardState.locked:
			cardGUITexture.texture = cardBulletLockedTexture;
			cardCostText.enabled = false;
			break;
		case Enum.cardState.readyToUnlock:
			cardGUITexture.texture = cardBulletReadyTexture;
			cardCostText.enabled = true;
			break;
		default:
			cardGUITexture.texture = cardBulletLockedTexture;
			cardCostText.enabled = false;
			break;
		}
	}
	
	/// <summary>
	/// The new cost is capped at the maximum: cost 40 plus 15 with a maximum of 50 gives 50.
	/// </summary>
	public void increaseCardCost(int _increase, int _maxCost)
	{
		unlockCost += _increase;
		if(unlockCost > _maxCost)
			unlockCost = _maxCost;
	}
}

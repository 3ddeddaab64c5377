/*
 * Drives the strip of card slots for the hand. Awake stores the single instance in a static field,
 * finds the slot children and the cancel button, and sets the open-slot index to -1. Start sizes
 * the background and the cancel button by the screen ratio and hides the button. The static
 * methods route game calls through that instance to its slots. At most one slot is open at a time.
 * Picking a card to the cursor closes the open slot and shows the cancel button, and using a card
 * or cancelling hides the button again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDeckUi : MonoBehaviour {
	public static CardDeckUi m_deckUi;
	protected static List<GUITexture> m_cardList;
	
	public Texture2D m_deckBgTexture;
	public Texture2D m_cancelButtonTexture;
	public float startPosition;

	protected GUITexture m_deckBackground;
	protected CardSlot[] m_cardSlots;
	protected GameObject m_cancelButton;

	protected int m_currentSelectedSlot;
	
	/*========================================
	MONO LINK
	========================================*/
	void Awake() {
		m_deckUi				= this;
		
		// The array holds five slots, so the loop needs GlobalDefinition.maxHandSize to be at most
		// five. Each slot child must be named CardSlot0, CardSlot1 and so on.
		m_cardSlots				= new CardSlot[5];
		for (int i = 0; i < GlobalDefinition.maxHandSize; i ++)
			m_cardSlots[i]		= transform.Find("CardSlot" + i).gameObject.GetComponent<CardSlot>();
		m_cancelButton			= transform.Find("CardDeckCancel").gameObject;
		
		// -1 means no slot is open; setSlotOpen and attachCardToCursor test for it before touching
		// a slot.
		m_currentSelectedSlot	= -1;
	}
	
	void Start () {
		m_cardList					= new List<GUITexture>();
		
		m_deckBackground			= gameObject.guiTexture;
		m_deckBackground.texture	= m_deckBgTexture;
		Rect tmpRect_1				= m_deckBackground.pixelInset;
		// The x position comes from startPosition, not from the existing inset; y, width and
		// height scale the inset values set on the object.
		tmpRect_1.x					= startPosition * CommonLib.GameScreenRatio.x;
		tmpRect_1.y					= tmpRect_1.y * CommonLib.GameScreenRatio.y;
		tmpRect_1.width				= tmpRect_1.width * CommonLib.GameScreenRatio.x;
		tmpRect_1.height			= tmpRect_1.height * CommonLib.GameScreenRatio.y;
		m_deckBackground.pixelInset = tmpRect_1;
		
		m_cancelButton.guiTexture.texture = m_cancelButtonTexture;
		Rect tmpRect_2 				= m_cancelButton.guiTexture.pixelInset;
		Vector2 screenSize			= CommonLib.ActualGameScreenSize;
		// The x position uses the button's width before it is scaled, so the button sits against
		// the right edge of the screen size before the ratio is applied.
		tmpRect_2.x					= (screenSize.x - tmpRect_2.width) * CommonLib.GameScreenRatio.x;
		// The button goes past the background's far edge (its y plus its height), with a gap of
		// 100 units scaled by the ratio.
		tmpRect_2.y					= tmpRect_1.y + tmpRect_1.height + 100 * CommonLib.GameScreenRatio.y;
		tmpRect_2.width				= tmpRect_2.width * CommonLib.GameScreenRatio.x;
		tmpRect_2.height			= tmpRect_2.height * CommonLib.GameScreenRatio.y;
		m_cancelButton.guiTexture.pixelInset = tmpRect_2;
		m_cancelButton.SetActiveRecursively(false);
		
	}
	
	/// <summary>
	/// Choosing the slot that is already open closes it. For example, with slot 2 open, a call with
	/// 2 toggles slot 2 shut and leaves none open. A call with 3 toggles slot 2 shut and then
	/// toggles slot 3 open.
	/// </summary>
	protected void setSlotOpen(int slotIndex) {
		if (slotIndex == m_currentSelectedSlot)
			slotIndex			= -1;
		
		if (m_currentSelectedSlot != -1)
			m_cardSlots[m_currentSelectedSlot].toggleCardDisplay();
		m_currentSelectedSlot	= -1;
		
		if (slotIndex != -1) {
			m_currentSelectedSlot = slotIndex;
			m_cardSlots[m_currentSelectedSlot].toggleCardDisplay();
		}
	}
	
	/// <summary>
	/// An index of -1 is ignored, so callers can pass "no slot" through without a check.
	/// </summary>
	protected void setSlotImage(int slotIndex, Texture2D _texture){
		if (slotIndex != -1){
			m_cardSlots[slotIndex].setSlotImage(_texture);
		}
	}
	
	/*=====================================
	PUBLIC - SETTER
	=====================================*/
	public static void addCardTreeToDeckUi (int slotIndex, GameObject theCard, int tier) {
		// The static setters all go through m_deckUi, so they need this component's Awake to have
		// run first.
		m_deckUi.m_cardSlots[slotIndex].addCard(theCard, tier);
	}
	
	
	
	public static void useCardSetSlotCD (int slotIndex, Card usedCard) {
		// Even with no slot (-1), the cancel button is still hidden.
		if (slotIndex != -1)
			m_deckUi.m_cardSlots[slotIndex].useCard(usedCard);
		m_deckUi.m_cancelButton.SetActiveRecursively(false);
	}

	public static void setCardSlotStarStatus (Card theCard) {
		switch(theCard.getCardState())
		{
		case Enum.cardState.readyToUnlock:
			m_deckUi.m_cardSlots[theCard.getSlotIndex()].setStarBlink(theCard.tier);
			break;
		case Enum.cardState.unlocked:
			m_deckUi.m_cardSlots[theCard.getSlotIndex()].setStarLight(theCard.tier);
			break;
		case Enum.cardState.locked:
		// Both locked states turn the star off. Any other state leaves the star as it is.
		case Enum.cardState.cantBeUnlocked:
			m_deckUi.m_cardSlots[theCard.getSlotIndex()].setStarOff(theCard.tier);
			break;
		}
	}

	public static void attachCardToCursor (int slotIndex) {
		// This closes the open slot with hideCards rather than through setSlotOpen's toggle.
		if (m_deckUi.m_currentSelectedSlot != -1)
			m_deckUi.m_cardSlots[m_deckUi.m_currentSelectedSlot].hideCards();
		m_deckUi.m_currentSelectedSlot	= -1;
		m_deckUi.m_cancelButton.SetActiveRecursively(true);
	}
	
	public static void setUnlockTier (int _tierUnlock) {
		for (int i = 0; i < GlobalDefinition.maxHandSize; i ++)
			m_deckUi.m_cardSlots[i].setTierUnlock(_tierUnlock);
	}
	
	public static void cancelSelection () {
		Cursor.clearCursor();
		m_deckUi.m_cancelButton.SetActiveRecursively(false);
	}

	public static void setCardSlotOpen (int slotIndex) {
		m_deckUi.setSlotOpen(slotIndex);
	}
	
	public static void setCardSlotImage (int _slotIndex, Texture2D _texture) {
		m_deckUi.setSlotImage(_slotIndex, _texture);
	}
}

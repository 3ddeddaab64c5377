/*
 * Deck builder scene component used as a singleton: Start stores the instance in
 * m_deckBuilderCore, and the public statics forward to it, so they need Start to have run. Start
 * loads unit data, builds the UI and shows the first available type's card tree. Next and previous
 * cycle through the available types; selecting adds the shown type to a list capped at
 * maxHandSize. Starting the game requires a full list, builds card sets for player1 and an AI,
 * passes them to GameFlow and prepares the gameplay scene.
 */
using UnityEngine;

public class DeckBuilderCore : MonoBehaviour {
	
	protected static DeckBuilderCore	m_deckBuilderCore;
	public int[]	m_availableCardTypes;
	protected int	m_selectedCardTypeIndex;
	/// <summary>
	/// List order is slot order, and the same type may appear more than once.
	/// </summary>
	protected System.Collections.Generic.List<int> m_selectedCardTypes;
	
	private void Start()
	{
		m_deckBuilderCore = this;
		m_selectedCardTypes = new System.Collections.Generic.List<int>();
		
		//init global and start generating the UI
		UnitDataReader.loadUnitData();
		
		// Unit data is loaded first so the UI and card trees can read it.
		DeckBuilderUi.initUi();
		//and lastly prepare the cards, first index and second index
		m_selectedCardTypeIndex = 0;
		
		// With no types available, no tree is shown.
		if(m_availableCardTypes.Length > 0)
			DeckBuilderUi.loadCardTree( UnitDataReader.getCardTree( m_availableCardTypes[ m_selectedCardTypeIndex ] ) );
	}
	
	protected void nextCard()
	{
		if(m_availableCardTypes.Length == 0)
			return;
		
		// Wraps around: with 3 types, index 2 moves to 0.
		m_selectedCardTypeIndex ++;
		if(m_selectedCardTypeIndex >= m_availableCardTypes.Length)
			m_selectedCardTypeIndex = 0;
		
		DeckBuilderUi.loadCardTree( UnitDataReader.getCardTree( m_availableCardTypes[ m_selectedCardTypeIndex ] ) );
	}
	
	protected void prevCard()
	{
		if(m_availableCardTypes.Length == 0)
			return;
		
		m_selectedCardTypeIndex --;
		// Wraps around: index 0 moves to the last type.
		if(m_selectedCardTypeIndex < 0)
			m_selectedCardTypeIndex = m_availableCardTypes.Length - 1;
		
		DeckBuilderUi.loadCardTree( UnitDataReader.getCardTree( m_availableCardTypes[ m_selectedCardTypeIndex ] ) );
	}
	
	protected bool addCurrentSelectedCardType()
	{
		// Once the list reaches maxHandSize, further picks are refused.
		if(m_selectedCardTypes.Count < GlobalDefinition.maxHandSize) {
			m_selectedCardTypes.Add( m_availableCardTypes[ m_selectedCardTypeIndex ] );
			Debug.Log("Added Selected Card Id: "+m_availableCardTypes[ m_selectedCardTypeIndex ]);
			
			//refresh current UI
			DeckBuilderUi.repopulateCard();
			
			return true;
		}
		return false;
	}
	
	protected bool removeCardAt( int _index )
	{
		// An out-of-range index is caught and reported as false, and the UI is not refreshed.
		try {
			m_selectedCardTypes.RemoveAt(_index);
			//refresh current UI
			DeckBuilderUi.repopulateCard();
		} catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	protected bool tryStartTheGame()
	{
		// The add guard keeps the count from exceeding the limit, so this passes only with a full
		// list.
		if(m_selectedCardTypes.Count < GlobalDefinition.maxHandSize)
			return false;
		
		System.Collections.Generic.List<CardSet> cardSets = new System.Collections.Generic.List<CardSet>();
		CardSet cardSet;
		
		cardSet = new CardSet();
		// The player id is the enum value as text, so player1 gives "8" and AI1 gives "0".
		cardSet.playerId = ((int)Enum.player.player1).ToString();
		cardSet.legendaryId = 22;
		cardSet.cards = m_selectedCardTypes.ToArray();
		
		cardSets.Add(cardSet);
		
		cardSet = new CardSet();
		//AI
		cardSet.playerId = ((int)Enum.player.AI1).ToString();
		cardSet.legendaryId = 22;
		
		//random cards for AI
		cardSet.cards = new int[GlobalDefinition.maxHandSize];
		for(int i=0; i<GlobalDefinition.maxHandSize; ++i) {
			// Random.Range with ints excludes the upper bound, so any available index can be
			// drawn, repeats included.
			cardSet.cards[i] = m_availableCardTypes[ UnityEngine.Random.Range(0, m_availableCardTypes.Length) ];
		}
		
		cardSets.Add(cardSet);
		
		//send the selected card
		GameFlow.setSelectedCards(cardSets.ToArray());
		
		CommonLib.prepareLoadScene( (int)Enum.scene.gamePlay );
		
		return true;
	}
	
	public static void GoToNextCard()
	{
		m_deckBuilderCore.nextCard();
	}
	
	public static void GoToPrevCard()
	{
		m_deckBuilderCore.prevCard();
	}
	
	public static int[] currentSelectedDeckList
	{
		// ToArray returns a new array, so callers cannot change the selection through it.
		get { return m_deckBuilderCore.m_selectedCardTypes.ToArray(); }
	}
	
	public static bool SelectCurrentCard()
	{
		return m_deckBuilderCore.addCurrentSelectedCardType();
	}
	
	public static bool RemoveSelectedCard( int slotIndex )
	{
		return m_deckBuilderCore.removeCardAt( slotIndex );
	}
	
	public static bool StartTheGame()
	{
		return m_deckBuilderCore.tryStartTheGame();
	}
	
	public static int TotalTypeCount
	{
		get { return m_deckBuilderCore.m_availableCardTypes.Length; }
	}
}

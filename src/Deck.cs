/*
 * Static helpers that fill a player's hand with card prefabs. populateDeck takes the player's
 * chosen card types from GameFlow and expands each type into its card tree. It adds every card in
 * that tree with the type's position as the slot index, then attaches the legendary weapon card.
 * GenerateCardList builds, once, prefab tables indexed by Enum.card value. unlockTier clears the
 * tier lock flags.
 */
using UnityEngine;

public class Deck {

	/// <summary>
	/// Each array holds the loaded prefabs, indexed by their Enum.card value.
	/// </summary>
	private static System.Collections.Generic.List<Object[]> cards;
	private static System.Collections.Generic.List<Object[]> deckBuildingCards;
	private static System.Collections.Generic.List<Object[]> deckBuildingCardEnumList;
	
	private static int[][] deckCardId;
	private static bool tier2Locked = true;
	private static bool tier3Locked = true;
	private static bool tier4Locked = true;

	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	
	public static void unlockTier(int tier){
		switch (tier)
		{
		    // Tier 1 has no flag, and values outside 1 to 4 are ignored.
		    case 1: 
			break;
			case 2: 
			tier2Locked = false;
			break;
			case 3: 
			tier3Locked = false;
			break;
			case 4: 
			tier4Locked = false;			
			break;					
		}		
	}
	
	public static void setDeckList(int[][] deckCardIdd){
		deckCardId = deckCardIdd;
	}
	
	/// <summary>
	/// Returns false when no resource exists for the id. Otherwise the Card component is
	/// initialised before being handed over with the tier from unit data.
	/// </summary>
	public static bool addCardToDeck (Player player, int cardId, int slotIndex) {
		GameObject card = UnitDataReader.getCardResource(cardId);
		
		if(card != null) {
			card.GetComponent<Card>().init(cardId);
			player.addCardToHand(card, slotIndex, UnitDataReader.GetUnit(cardId).tier, cardId);
			return true;	
		}
		return false;
	}
	
	
	public static void populateDeck (Player player) {
		int[] cardRowId;
		// The position in this selection becomes the slot: for a selection like [3, 1], every card
		// in type 3's tree goes to slot 0.
		int[] cardSelection = GameFlow.getSelectedCardSet(player.getPlayer());
		
		for(int cardCategIndex = 0; cardCategIndex<cardSelection.Length; ++cardCategIndex) {
			cardRowId = UnitDataReader.getCardTreeWithType(cardSelection[cardCategIndex]);

			if (cardRowId != null) {
				for(int cardTreeIndex = 0; cardTreeIndex<cardRowId.Length; ++cardTreeIndex ) {
					addCardToDeck(player, cardRowId[cardTreeIndex], cardCategIndex);
				}
			}
		}

		//stupid hack to add legendary weapon as the last spell card
		int legendaryWeaponId = GameFlow.getLegendaryWeaponId(player.getPlayer());
		// The legendary card is skipped when no resource exists for its id.
		GameObject cardLegendary = UnitDataReader.getCardResource(legendaryWeaponId);

		if (cardLegendary != null) {
			cardLegendary.GetComponent<Card>().init(legendaryWeaponId);
			player.getHand().setLegendaryWeapon(cardLegendary.GetComponent<Card>());
		}
	}
	
	private static void GenerateCardList() {
		// The fields are static, so after the first call the tables persist and later calls return
		// at once.
		if( cards != null )			//WE DON'T NEED TO POPULATE THE CARDS FOR MORE THAN ONCE
		{
			return;
		}
		
		System.Collections.Generic.List<Object[]> cardType = new System.Collections.Generic.List<Object[]>();

		 cards = new System.Collections.Generic.List<Object[]>();
		 deckBuildingCards = new System.Collections.Generic.List<Object[]>();
		 
		 // Four category rows, each loaded from the same folder.
		 cardType.Add (Resources.LoadAll("Prefab/Card", typeof(GameObject)));
		 cardType.Add (Resources.LoadAll("Prefab/Card", typeof(GameObject)));
		 cardType.Add (Resources.LoadAll("Prefab/Card", typeof(GameObject)));
		 cardType.Add (Resources.LoadAll("Prefab/Card", typeof(GameObject)));
		
		for (int categIndex = 0; categIndex < cardType.Count; categIndex++) {
			// The row is as long as the number of loaded prefabs, and each known name goes to its
			// enum slot, so "TankerCard" lands at index 5. Unmatched names are dropped and
			// unfilled slots stay null; the row must be longer than the highest enum used.
			Object[] cardForCardType = new Object[cardType[categIndex].Length];
			
			for (int index = 0; index < cardType[categIndex].Length; index++) {
				switch (((GameObject)cardType[categIndex][index]).name) {
				case "BerserkerCard" : cardForCardType[(int)Enum.card.berserker] = cardType[categIndex][index];
					break;
				case "JesterCard" : cardForCardType[(int)Enum.card.jester] = cardType[categIndex][index];
					break;
				case "LeaderCard" : cardForCardType[(int)Enum.card.leader] = cardType[categIndex][index];
					break;
				case "SoldierCard" : cardForCardType[(int)Enum.card.soldier] = cardType[categIndex][index];
					break;
				case "TankerCard" : cardForCardType[(int)Enum.card.tanker] = cardType[categIndex][index];
					break;
				case "SniperCard" : cardForCardType[(int)Enum.card.sniper] = cardType[categIndex][index];
					break;
					case "HealerCard" : cardForCardType[(int)Enum.card.healer] = cardType[categIndex][index];
					break;			
				}
			}
			
			cards.Add(cardForCardType);
		}
		
		Object[] deckBuildingCardRow = new Object[GlobalDefinition.maxHandSize];

		int numcards = 0;
		// A null list counts as no chosen cards.
		if (DeckBuildingCard.deckBuildingCardEnumList != null)
			numcards = DeckBuildingCard.deckBuildingCardEnumList.Count;

		for (int i=0; i<numcards; i++){

			switch(DeckBuildingCard.deckBuildingCardEnumList[i])
			{

			// Picks come from the first category row; types without a case here leave their slot
			// null.
			case Enum.card.soldier : deckBuildingCardRow[i] = cards[0][(int)Enum.card.soldier]; break;
			case Enum.card.jester : deckBuildingCardRow[i] = cards[0][(int)Enum.card.jester]; break;
			case Enum.card.berserker : deckBuildingCardRow[i] = cards[0][(int)Enum.card.berserker]; break;
			case Enum.card.leader : deckBuildingCardRow[i] = cards[0][(int)Enum.card.leader]; break;
			case Enum.card.tanker : deckBuildingCardRow[i] = cards[0][(int)Enum.card.tanker]; break;

			}
		}

		// Remaining slots are filled by position: with a hand size of 5 and 2 chosen cards, slots
		// 2 to 4 take enum positions 2 to 4.
		if (numcards < GlobalDefinition.maxHandSize) {
			for (int i=numcards; i<GlobalDefinition.maxHandSize; i++) {
				deckBuildingCardRow[i] = cards[0][i];
			}
		}



		// hardcoded 4
		deckBuildingCards.Add(deckBuildingCardRow);
		// The same array instance is added each time, so every row shares one set of entries.
		deckBuildingCards.Add(deckBuildingCardRow);
		deckBuildingCards.Add(deckBuildingCardRow);
		deckBuildingCards.Add(deckBuildingCardRow);
	}
}

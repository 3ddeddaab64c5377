using UnityEngine;

public class ButtonScript : MonoBehaviour {
	TouchListener listener;
	
	void Awake(){
		listener = this.gameObject.GetComponent<TouchListener>();
	}
	
	void Start () {
		// enable touch of this object, and start listening touch event
		if (listener != null) {
			listener.enableTouch();	
		}
	}
	
	// Update is called once per frame
	void Update () {
		// care about the touch status once touch is enabled
		if (listener != null) {
			if (listener.isTouchEnabled()){
				if (listener.isObjectTouched()){
					// Play starts the game only once the deck holds exactly a full hand.
					if(this.gameObject.name == "Play" && DeckBuildingCard.deckBuildingCardEnumList.Count == GlobalDefinition.maxHandSize){
						// hand the chosen types to the match as the human player's card set
						CardSet cardSet = new CardSet();
						cardSet.playerId = ((int)Enum.player.player1).ToString();
						cardSet.legendaryId = 22;
						cardSet.cards = new int[DeckBuildingCard.deckBuildingCardEnumList.Count];
						for(int i=0; i<cardSet.cards.Length; ++i)
							cardSet.cards[i] = (int)DeckBuildingCard.deckBuildingCardEnumList[i];
						GameFlow.setSelectedCards(new CardSet[] { cardSet });
						Application.LoadLevelAsync((int)Enum.scene.gamePlay);  //Loading the gameplay staus
						// Touch is turned off after loading starts so more taps do not load the
						// scene again.
						listener.disableTouch();
					}
				}
			}
		}else{
			// Logs every frame while no listener is attached.
			Debug.Log("There's no touch listener attached to the game object!!!! buttonScript will not work. for game object:"+gameObject.name);
		}
		
	}
	public void loadGameplayScene(){
		Application.LoadLevelAsync((int)Enum.scene.gamePlay);  //Loading the gameplay staus
	}
}

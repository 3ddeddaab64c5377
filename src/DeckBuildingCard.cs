/*
 * Touchable card tile for building a hand. Tapping a source card instantiates a copy, which goes
 * into a static list shared by every instance, and records the card's type in
 * deckBuildingCardEnumList by matching the card's object name. Tapping a copy removes it from both
 * lists at its stored index, then renumbers and repositions the remaining copies in 128 pixel
 * steps.
 */
using UnityEngine;
using System.Collections;

public class DeckBuildingCard : MonoBehaviour {
	
	private TouchListener listener = null;
	public bool isSelected = false;
	public int index = 0;
	
	/// <summary>
	/// Kept alongside deckBuildingCardEnumList: deselectCard removes the same index from both, and
	/// each copy's index field is its position here.
	/// </summary>
	private static ArrayList selectedCards = null;
	public static System.Collections.Generic.List<Enum.card> deckBuildingCardEnumList = null;
	// Use this for initialization
	
	private void Awake(){
		listener = gameObject.GetComponent<TouchListener>();
		isSelected = false;
		index = 0;
		if(selectedCards == null)
			selectedCards = new ArrayList();
		if(deckBuildingCardEnumList == null)
			deckBuildingCardEnumList = new System.Collections.Generic.List<Enum.card>();
	}
	
	// Leaving the deck builder destroys the source cards, which drop the hand, so it starts empty
	// when the deck builder is loaded again.
	private void OnDestroy(){
		// Copies carry isSelected true, so only destroying a source card drops the shared lists;
		// the next Awake recreates them empty.
		if(!isSelected){
			selectedCards = null;
			deckBuildingCardEnumList = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Touch toggles the state once a touch, on the frame the touch begins.
		if (listener.isTouchEnabled ())
		{
			// Acts only on the Began phase, so a held touch toggles once rather than every frame.
			if(listener.isObjectTouched() && listener.getCachedTouch().phase == TouchPhase.Began)
			{
				if (!isSelected) 
				{
					selectCard ();
				} 
				else 
				{
					deselectCard ();
				}
			}
		}
	}
	
	public  void selectCard() {
		if (isSelected) {
			deselectCard ();
		} else {
			// The cap is checked against the enum list; taps beyond GlobalDefinition.maxHandSize
			// are ignored.
			if(deckBuildingCardEnumList.Count < GlobalDefinition.maxHandSize)
			{
				selectedCards.Add(Instantiate(this.gameObject) as GameObject);
				// Copy n goes at x = 128 * (n - 1), e.g. the third copy sits at 256.
				Rect rect = new Rect(128 * (selectedCards.Count - 1), 0, 128, 160);
				((GameObject)(selectedCards[selectedCards.Count-1])).transform.position = new Vector3(0,0,2);
				
				((GameObject)(selectedCards[selectedCards.Count-1])).guiTexture.pixelInset = rect;
				((GameObject)(selectedCards[selectedCards.Count-1])).GetComponent<DeckBuildingCard> ().isSelected = true;
				((GameObject)(selectedCards [selectedCards.Count - 1])).GetComponent<DeckBuildingCard> ().index = selectedCards.Count - 1;
				
				// The name of the tapped source card picks the enum value; a name outside these
				// cases adds a copy but no enum entry.
				switch(this.gameObject.name)
				{
				case "BerserkerCard":
					deckBuildingCardEnumList.Add(Enum.card.berserker);
					break;
				case "JesterCard":
					deckBuildingCardEnumList.Add(Enum.card.jester);
					break;
				case "LeaderCard":
					deckBuildingCardEnumList.Add(Enum.card.leader);
					break;
				case "SoldierCard":
					deckBuildingCardEnumList.Add(Enum.card.soldier);
					break;
				case "TankerCard":
					deckBuildingCardEnumList.Add(Enum.card.tanker);
					break;
				case "SniperCard":
					deckBuildingCardEnumList.Add(Enum.card.sniper);
					break;
				case "HealerCard":
					deckBuildingCardEnumList.Add(Enum.card.healer);
					break;
				}
			}
		}
	}
	
	public void deselectCard() {
		selectedCards.RemoveAt(index);
		deckBuildingCardEnumList.RemoveAt(index);
		Rect rect;
		
		for(int i = 0; i<selectedCards.Count; i++){
			rect = new Rect(128*i, 0, 128, 160);
			((GameObject)selectedCards[i]).GetComponent<DeckBuildingCard>().index = i;
			((GameObject)selectedCards[i]).guiTexture.pixelInset = rect;
		}
		// OnDestroy leaves the shared lists intact here because this object is a copy with
		// isSelected set.
		Destroy (this.gameObject);
	}
	
}

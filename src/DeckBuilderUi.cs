/*
 * A single deck builder screen object lays out the screen and shows card data. Awake finds the
 * named child objects and collects the children of DbuilderSelectedCards, in hierarchy order, as
 * the numbered selection slots. The static initUi then runs initPageUi, which assigns textures and
 * scales every position and size by CommonLib.GameScreenRatio. After that, loadCardTree shows one
 * unit's picture, name and description, and repopulateCard rebuilds the card copies in the slots
 * from DeckBuilderCore.currentSelectedDeckList. Every static entry point forwards to the instance
 * stored in Awake, so Awake must have run before any of them is called.
 */
using UnityEngine;
using System.Collections.Generic;


public class DeckBuilderUi : MonoBehaviour {
	
	/// <summary>
	/// Set by Awake; if no instance has woken yet, every static method below dereferences null and
	/// throws NullReferenceException.
	/// </summary>
	protected static DeckBuilderUi m_deckBuilderUi;
	
	//background
	protected GameObject m_background;
	
	//buttons
	protected GameObject m_backButton;
	protected GameObject m_startButton;
	protected GameObject m_prevButton;
	protected GameObject m_nextButton;
	protected GameObject m_selectButton;
	
	//raw data of cards		
	protected GameObject m_cardName;
	protected GameObject m_cardDescription;
	protected GameObject m_cardPic;
	
	//data of the selected deck
	protected GameObject m_selectedCardDeck;
	protected GameObject m_selectedCardDeckTips;
	/// <summary>
	/// Card copies instantiated by repopulateCardSelected and parented under slots; this list owns
	/// them, and clearOldSelectedCards destroys them.
	/// </summary>
	protected List<GameObject> m_selectedCards;
	/// <summary>
	/// Position i in this list is slot i, which is the index addCardToSelectedList and
	/// getSelectedSlotRect use.
	/// </summary>
	protected List<GameObject> m_selectedCardSlots;
	
	//textures
	public Texture2D m_backgroundTexture;
	public Texture2D m_backButtonTexture;
	public Texture2D m_startButtonTexture;
	public Texture2D m_prevButtonTexture;
	public Texture2D m_nextButtonTexture;
	public Texture2D m_selectButtonTexture;
	public Texture2D m_selectedCardEmptyTexture; //在选卡界面，已选的卡槽
	
	public Texture2D m_cardPicTexture; //要是OLX卡对象列表有空，就用这张
	
	//other data about the ui
	public Vector2 m_selectedCardStartPos;
	
	// Use this for initialization
	
	void Awake () {
		m_deckBuilderUi = this;
		
		m_selectedCards = new List<GameObject>();
		m_selectedCardSlots = new List<GameObject>();
		
		// If a child with this name is absent, transform.Find returns null and the .gameObject
		// access throws.
		m_background = transform.Find("DbuilderBg").gameObject;
		m_prevButton = transform.Find("DbuilderBtnPrev").gameObject;
		m_nextButton = transform.Find("DbuilderBtnNext").gameObject;
		m_backButton = transform.Find ("DbuilderBtnBack").gameObject;
		m_startButton = transform.Find ("DbuilderBtnStart").gameObject;
		m_cardName = transform.Find ("DbuilderCardName").gameObject;
		m_cardDescription = transform.Find ("DbuilderDescription").gameObject;
		m_cardPic = transform.Find ("DbuilderCardSlot").gameObject;
		
		m_selectButton = transform.Find ("DbuilderBtnSelect").gameObject;
		m_selectedCardDeckTips = transform.Find ("DbuilderSelectedCardsTips").gameObject;
		m_selectedCardDeck = transform.Find ("DbuilderSelectedCards").gameObject;
		// Slot order follows the children's order in the hierarchy, so reordering those children
		// reorders where deck entries appear.
		for(int i=0;i<m_selectedCardDeck.transform.childCount;i++)
			m_selectedCardSlots.Add(m_selectedCardDeck.transform.GetChild(i).gameObject);
		
	}
	
	/// <summary>
	/// Widths, heights and font sizes are multiplied from their current values, so each further
	/// call scales them again; positions are fixed design coordinates times the ratio, e.g. x 40 at
	/// ratio 0.5 gives 20.
	/// </summary>
	void  initPageUi(){
		m_background.guiTexture.texture = m_backgroundTexture;
		Rect tempRect = m_background.guiTexture.pixelInset;
		tempRect.x = 0;
		tempRect.y = 0;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x +1;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_background.guiTexture.pixelInset = tempRect;
		
		m_cardPic.guiTexture.texture = m_cardPicTexture;
		tempRect = m_cardPic.guiTexture.pixelInset;
		tempRect.x =40 * CommonLib.GameScreenRatio.x;
		tempRect.y =345 * CommonLib.GameScreenRatio.y;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_cardPic.guiTexture.pixelInset = tempRect;
		
		// The font size is scaled by the vertical ratio and truncated, e.g. 30 at ratio 0.75 gives
		// 22.
		m_cardName.guiText.fontSize = (int)(m_cardName.guiText.fontSize* CommonLib.GameScreenRatio.y);
		Vector2 tempPixelOffset =  m_cardName.guiText.pixelOffset;
		// Half of ActualGameScreenSize.x, scaled, puts the text at the horizontal centre of the
		// design width.
		tempPixelOffset.x = (CommonLib.ActualGameScreenSize.x/2)*CommonLib.GameScreenRatio.x;
		tempPixelOffset.y = 665*CommonLib.GameScreenRatio.y;
		m_cardName.guiText.pixelOffset = tempPixelOffset;
		
		m_cardDescription.guiText.fontSize = (int)(m_cardDescription.guiText.fontSize* CommonLib.GameScreenRatio.y);
		tempPixelOffset =  m_cardDescription.guiText.pixelOffset;
		tempPixelOffset.x = (CommonLib.ActualGameScreenSize.x/2)*CommonLib.GameScreenRatio.x;
		tempPixelOffset.y = 615*CommonLib.GameScreenRatio.y;
		m_cardDescription.guiText.pixelOffset = tempPixelOffset;
		
		m_prevButton.guiTexture.texture = m_prevButtonTexture ;
		tempRect = m_prevButton.guiTexture.pixelInset;
		tempRect.x = 100 * CommonLib.GameScreenRatio.x;
		tempRect.y = 378 * CommonLib.GameScreenRatio.y;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_prevButton.guiTexture.pixelInset = tempRect;
		
		m_nextButton.guiTexture.texture = m_nextButtonTexture ;
		tempRect = m_nextButton.guiTexture.pixelInset;
		tempRect.x = 528 * CommonLib.GameScreenRatio.x;
		tempRect.y = 378 * CommonLib.GameScreenRatio.y;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_nextButton.guiTexture.pixelInset = tempRect;
		
		m_selectButton.guiTexture.texture = m_selectButtonTexture ;
		tempRect = m_selectButton.guiTexture.pixelInset;
		tempRect.x =  261.5f * CommonLib.GameScreenRatio.x;
		tempRect.y = 368 * CommonLib.GameScreenRatio.y;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_selectButton.guiTexture.pixelInset = tempRect;
		
		m_selectedCardDeckTips.guiText.fontSize = (int)(m_selectedCardDeckTips.guiText.fontSize* CommonLib.GameScreenRatio.y);
		tempPixelOffset =  m_selectedCardDeckTips.guiText.pixelOffset;
		tempPixelOffset.x = (CommonLib.ActualGameScreenSize.x/2)*CommonLib.GameScreenRatio.x;
		tempPixelOffset.y = 170*CommonLib.GameScreenRatio.y;
		m_selectedCardDeckTips.guiText.pixelOffset = tempPixelOffset;
		
		m_backButton.guiTexture.texture = m_backButtonTexture ;
		tempRect = m_backButton.guiTexture.pixelInset;
		tempRect.x = 120 * CommonLib.GameScreenRatio.x;
		tempRect.y = 65 * CommonLib.GameScreenRatio.y;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_backButton.guiTexture.pixelInset = tempRect;
		
		m_startButton.guiTexture.texture = m_startButtonTexture ;
		tempRect = m_startButton.guiTexture.pixelInset;
		tempRect.x = 385 * CommonLib.GameScreenRatio.x;
		tempRect.y = 65 * CommonLib.GameScreenRatio.y;
		tempRect.width = tempRect.width * CommonLib.GameScreenRatio.x;
		tempRect.height = tempRect.height * CommonLib.GameScreenRatio.y;
		m_startButton.guiTexture.pixelInset = tempRect;
		
		// Every slot starts with the empty texture and its computed rectangle; card copies placed
		// later cover them.
		for(int i = 0;i < m_selectedCardSlots.Count;i++)
		{
			m_selectedCardSlots[i].guiTexture.texture = m_selectedCardEmptyTexture;
			m_selectedCardSlots[i].guiTexture.pixelInset = getSelectedSlotRect(i);
		}
		// With one card type or none there is nothing to page through, so both paging buttons and
		// their children are deactivated.
		if(DeckBuilderCore.TotalTypeCount<=1){
			m_nextButton.SetActiveRecursively(false);
			m_prevButton.SetActiveRecursively(false);
			
		}
	
	}
	
	void refreshCard(Unit _unit){
		// If no card resource exists for the id, the picture falls back to m_cardPicTexture.
		GameObject theCard =  UnitDataReader.getCardResource(_unit.id);


        if (theCard != null)
            m_cardPic.guiTexture.texture = theCard.GetComponent<Card>().deckBuilderCardTexture;
        else
            m_cardPic.guiTexture.texture = m_cardPicTexture;
		m_cardName.guiText.text = _unit.nameShown;
		m_cardDescription.guiText.text = CommonLib.addBreakLineToXMLString(_unit.description);
	}
	
	/// <summary>
	/// Removes items from the front until the list is empty; DestroyImmediate destroys them at
	/// once, so the old copies are gone before repopulateCardSelected adds new ones in the same
	/// frame.
	/// </summary>
	protected void clearOldSelectedCards(){
		while(m_selectedCards.Count>0)
		{
			GameObject.DestroyImmediate(m_selectedCards[0]);
			m_selectedCards.RemoveAt(0);
		}
	}
	
	protected void addCardToSelectedList(GameObject theCard, int slotIndex){
		
		// The copy is placed under slot slotIndex at z 1.2 with zero x and y scale, so its
		// GUITexture size comes from the pixelInset that setToCardSelectionType receives.
		theCard.transform.parent = m_selectedCardSlots[slotIndex].transform;
		theCard.transform.localPosition = new Vector3(0,0,1.2f);
		theCard.transform.localScale = new Vector3(0,0,1);
		theCard.tag = "CardSelection";
		Card card = theCard.GetComponent<Card>();
		card.setToCardSelectionType(slotIndex, getSelectedSlotRect(slotIndex));
		m_selectedCards.Add(theCard);
	}
	
	/// <summary>
	/// Slots are laid out left to right with a 5 unit gap before scaling; e.g. start x 100, slot
	/// width 80, index 2, ratio 1 gives x = 100 + 2 * 85 = 270.
	/// </summary>
	protected Rect getSelectedSlotRect(int _slotindex){
		
		return new Rect((m_selectedCardStartPos.x + _slotindex * (5 + CommonLib.CardSlotSize.x)) * CommonLib.GameScreenRatio.x, 
						m_selectedCardStartPos.y * CommonLib.GameScreenRatio.y, 
						CommonLib.CardSlotSize.x * CommonLib.GameScreenRatio.x, 
						CommonLib.CardSlotSize.y * CommonLib.GameScreenRatio.y);
	}
	protected void repopulateCardSelected(){
		
		clearOldSelectedCards();
		// Deck entry i is placed in slot i, so a skipped entry leaves its slot showing the empty
		// texture and does not shift later cards left.
		int[] selectedTypes = DeckBuilderCore.currentSelectedDeckList;
		for(int i = 0;i<selectedTypes.Length;i++)
		{
			GameObject tempCardSource = UnitDataReader.getCardResource(UnitDataReader.getCardTree(selectedTypes[i]).getUnit().id);
			if(tempCardSource == null) continue; // a unit without a card resource leaves its slot empty
			GameObject tempCard = (GameObject)GameObject.Instantiate(tempCardSource);
			addCardToSelectedList(tempCard,i);
		}
	}
	/* static functions*/
	
	public static void initUi(){
		m_deckBuilderUi.initPageUi();
	}
	
	public static void loadCardTree(CardTree _tree){
		m_deckBuilderUi.refreshCard(_tree.getUnit());
	}
	
	public static void repopulateCard(){
		m_deckBuilderUi.repopulateCardSelected();
	}
	
	public static void clearPopulatedCards(){
		m_deckBuilderUi.clearOldSelectedCards();
	}
}

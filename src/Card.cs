/*
 * Card component holding one unit's stats and a lock state that picks its on-screen texture. init
 * copies the stats from UnitDataReader. setToBulletImage or setToCardSelectionType then binds the
 * child "Cost" text and the GUITexture. After that binding, setCardState or unlock redraws the
 * card through refreshCardState and reports the change to CardDeckUi.
 */
using UnityEngine;

public class Card : MonoBehaviour {
	public Texture2D deckBuilderCardTexture, cardTexture, cardBulletTexture, cardBulletReadyTexture, cardBulletLockedTexture;
	protected GUITexture cardGUITexture;
	protected GUIText cardCostText;
	
	private Enum.handIndexes currentIndexInHand;

	private bool rdyToCast;
	public GameObject unit;
	
	protected int	id, summonCD, m_objectType;
	
	protected Unit	unitData;
	protected int unlockCost;
	protected int territoryRange;
	protected int attackRange;
	protected int	slotIndex;
	protected Enum.card cardParentCategory;
	protected Enum.cardState cardState;
	
	
	/// <summary>
	/// A card starts ready to cast and unlocked; subclasses that declare their own Awake replace
	/// this one.
	/// </summary>
	void Awake () {
		rdyToCast = true;
		cardState = Enum.cardState.unlocked;
	}
	
	public virtual void init(int cardId) {
		id = cardId;
		// The passed id is replaced by the id stored in the unit data. If no unit is found, only
		// id changes and every other stat keeps its previous value.
		unitData = UnitDataReader.GetUnit(id);
		
		if (unitData != null) {
			id = unitData.id;
			territoryRange = unitData.territoryRange; 								//set global
			attackRange = unitData.attackRange; 									//set global
			summonCD = unitData.summonCD; 											//set global
			cardParentCategory = (Enum.card)unitData.type; 							//set global
			gameObject.name = unitData.name;										//set global
			unlockCost = unitData.unlockCost;										//set global
			m_objectType = unitData.objectType;										//set global
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public Enum.handIndexes getHandIndex(){
		return currentIndexInHand;	
	}
	
	public int getSlotIndex(){
		return slotIndex;
	}
	
	public int getCardCode(){
		return id;
	}
	
	public void setSlotIndex(int _slotIndex){
		slotIndex = _slotIndex;
	}
	
	public void setHandIndex(Enum.handIndexes _index){
		currentIndexInHand = _index;
	}
	
	public int getTerritoryRange(){
		return territoryRange;
	}
	
	public int getAttackRange(){
		return attackRange;	
	}
	
	public int getCardCooldown(){
		return summonCD;	
	}
	
	public void setRdyToCast(bool rdy){
		this.rdyToCast = rdy;	
	}
	
	public bool getRdyToCast(){
		return this.rdyToCast;
	}
	
	/// <summary>
	/// Converts the data's 1-based tier to a 0-based one, so tier 1 gives 0. This needs init to
	/// have found unit data.
	/// </summary>
	public int tier
	{
		get{return unitData.tier - 1;}
	}
	
	public int objectType()
	{
		return m_objectType;
	}
	
	public int getUnlockCost()
	{
		return unlockCost;
	}
	
	public Enum.card getParentCategory()
	{	
		return cardParentCategory;
	}
	
	/// <summary>
	/// Call this after init so that unlockCost holds the real cost. The texture is left for
	/// refreshCardState to choose from the current state.
	/// </summary>
	public void setToBulletImage(Rect texturePos, Vector2 textPos)
	{
		cardCostText = transform.FindChild("Cost").gameObject.guiText;
		cardCostText.text = unlockCost.ToString();
		cardCostText.pixelOffset = textPos;
		cardGUITexture = gameObject.guiTexture;
		cardGUITexture.pixelInset = texturePos;
		
		refreshCardState();
	}
	
	/// <summary>
	/// This shows the full card art with the cost hidden. Because the cost text is now bound, a
	/// later setCardState still swaps in a bullet texture.
	/// </summary>
	public void setToCardSelectionType(int _slotIndex, Rect texturePos){
		cardCostText = transform.FindChild("Cost").gameObject.guiText;
		cardCostText.enabled = false;
		slotIndex = _slotIndex;
		cardGUITexture = gameObject.guiTexture;
		cardGUITexture.texture = cardTexture;
		cardGUITexture.pixelInset = texturePos;
	}
	
	public Enum.cardState getCardState()
	{
		return cardState;
	}
	
	public void setCardState(Enum.cardState state)
	{
		// The card redraws only on a real change, so setting the same state twice neither redraws
		// nor notifies CardDeckUi.
		if(cardState != state) {
			cardState = state;
			refreshCardState();
		}
	}
	
	public void unlock(Enum.player playerId)
	{
		// Deducts the cost by adding its negative: a cost of 30 adds -30 evo points. The card is
		// then marked unlocked.
		PlayerManager.getPlayer((int)playerId).AddEvoPoints(-unlockCost);
		
		setCardState(Enum.cardState.unlocked);
	}
	
	protected virtual void refreshCardState()
	{
		// Until one of the two set-to methods has bound the cost text, this does nothing, not even
		// notify CardDeckUi.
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
		// Only readyToUnlock shows the cost; cantBeUnlocked falls to default and looks locked.
		case Enum.cardState.readyToUnlock:
			cardGUITexture.texture = cardBulletReadyTexture;
			cardCostText.enabled = true;
			break;
		default:
			cardGUITexture.texture = cardBulletLockedTexture;
			cardCostText.enabled = false;
			break;
		}
		
		CardDeckUi.setCardSlotStarStatus(this);
	}
	
}

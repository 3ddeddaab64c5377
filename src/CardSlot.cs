using UnityEngine;

// slot in the deck, contain card coool down time and pic
public class CardSlot : MonoBehaviour {

	public Texture2D 			m_CardSlotCover;										// CardSlot cover - the position of the card
	public Texture2D			m_FilledStar;											// CardSlot star lit up

	protected delegate void UpdateDelegate();
		
	private GUITexture m_currentSlotImage;				// the texture of the card
	private GUITexture m_currentSlotCover;				// the texture of the card slot
	protected UpdateDelegate updateDelegate;
	private GUITexture m_slotImageMask;					// the masking texture on card slot
	private Rect m_maskOriInset;						// the masking original inset
	private bool cardHidden;
	private Rect slotInset;								// the inset of slot
	
	private float m_currentMaxSummonCD;					// the maximum time the current card spawn
	private float m_currentSummonCD;					// the next time will increment
	protected Color m_maskColor;						// the mask color;

	public int slotIndex;								// the index of the slot 
	protected GUITexture[] m_unlockedStar;				// the object that indicate that the star has unlock
	protected GameObject[] m_tierCards;					// the card that now in the card slot
	protected int m_tierUnlock;  						// the highest tier of card when an evolution occurs

	// Use this for initialization
	void Start () {
		cardHidden = true;
		m_currentSlotImage = transform.FindChild("CardSlotImage").gameObject.guiTexture;
		m_slotImageMask = transform.FindChild("CardSlotMask").gameObject.guiTexture;
		m_currentSlotCover = transform.FindChild("CardSlotCover").gameObject.guiTexture;
		// store the original width
		m_maskOriInset = m_slotImageMask.pixelInset;
		m_maskColor = m_slotImageMask.color;

		m_currentSlotCover.texture = m_CardSlotCover;
		Rect tempInset = m_currentSlotCover.pixelInset;
		// resize the cardSlot size
		tempInset.x = CommonLib.CardDeckStartPos.x * CommonLib.GameScreenRatio.x + (slotIndex * (tempInset.width * CommonLib.GameScreenRatio.x));
		tempInset.y = CommonLib.CardDeckStartPos.y * CommonLib.GameScreenRatio.y;
		tempInset.width = tempInset.width * CommonLib.GameScreenRatio.x;
		tempInset.height = tempInset.height * CommonLib.GameScreenRatio.y;
		m_currentSlotCover.pixelInset = tempInset;

		slotInset = m_currentSlotImage.pixelInset;
		m_tierCards = new GameObject[3];
		// calculate the card inset.
		slotInset.x = tempInset.x + 2 * CommonLib.GameScreenRatio.x;
		slotInset.y = tempInset.y + 40 * CommonLib.GameScreenRatio.y;
		slotInset.width = CommonLib.CardSlotSize.x * CommonLib.GameScreenRatio.x;
		slotInset.height = CommonLib.CardSlotSize.y * CommonLib.GameScreenRatio.y;
		m_currentSlotImage.pixelInset = slotInset;
		// This runs before the stars exist, but it only touches the mask and image, so calling it
		// here leaves the slot idle and grey.
		setReadyUseCard();


		// The mask must be moved onto the card image after the image inset is final. mainUpdate
		// rebuilds the mask from this rect every frame, so it only shrinks its height downward
		// from here.
		m_maskOriInset.x = slotInset.x;
		m_maskOriInset.y = slotInset.y;
		m_maskOriInset.width *= CommonLib.GameScreenRatio.x;
		m_maskOriInset.height *= CommonLib.GameScreenRatio.y;

		// cardslot star
		Rect starInset = new Rect();
		m_unlockedStar = new GUITexture[3];
		for(int i = 0; i < 3; i++){
			m_unlockedStar[i] = transform.Find("CardSlotStar"+i).gameObject.guiTexture;
			m_unlockedStar[i].texture = m_FilledStar;
			starInset = m_unlockedStar[i].pixelInset;
			starInset.width = starInset.width * CommonLib.GameScreenRatio.x;
			starInset.height = starInset.height * CommonLib.GameScreenRatio.y;
			
			// calculate the position
			starInset.x = slotInset.x + (22 * CommonLib.GameScreenRatio.x) + (i * (starInset.width + (1 * CommonLib.GameScreenRatio.x)));
			starInset.y = tempInset.y + 10 * CommonLib.GameScreenRatio.y;
			m_unlockedStar[i].pixelInset = starInset;
			setStarOff(i);
		}
	}

	// Update is called once per frame
	void Update () {
		if(updateDelegate != null && GameFlow.isGameRunning()){
			updateDelegate();
		}
	}

	// -------------- Update Function ------------------- 
	private void mainUpdate(){
		// decrease the masking
		m_currentSummonCD -= Time.deltaTime;
		// The ratio falls from 1 to 0 over the cooldown, so the mask shrinks from full height to
		// nothing. It can go negative on the last frame, which is why the check below uses <= 0.
		float _ratio = (m_currentSummonCD / m_currentMaxSummonCD);
		Rect insetRect = new Rect(m_maskOriInset.x,m_maskOriInset.y, m_maskOriInset.width, m_maskOriInset.height * _ratio);
		m_slotImageMask.pixelInset = insetRect;
		
		// cooldown finished
		if(_ratio <= 0){
			playReadyUseEffect();
		}

	}
	// --------------End Update Function ------------------- 
	public void addCard(GameObject theCard, int tier){
		// Tier is 1-based and must be 1 to 3, because m_tierCards has three entries and any other
		// value throws.
		int tierIndex = tier-1;
		m_tierCards[tierIndex] = theCard;
		m_tierCards[tierIndex].transform.parent = transform;
		
		alignCard(m_tierCards[tierIndex], tier);
		// the slot image comes from the tier 1 card
		if(tierIndex == 0){
			setSlotImage(m_tierCards[tierIndex].GetComponent<Card>().cardTexture);
			setStarLight(tierIndex);
		}
		m_tierCards[tierIndex].SetActiveRecursively(false);
	}

	// set all card active
	private void displayCards(){
		cardHidden = false;
		for(int i = 0; i < m_tierCards.Length; i++){
			// Only tiers below m_tierUnlock are shown, so with m_tierUnlock 0 toggling shows
			// nothing, yet it still flips cardHidden.
			if(i < m_tierUnlock)
				if(m_tierCards[i] != null){
					m_tierCards[i].SetActiveRecursively(true);
				}
		}
	}

	// hide all the cards
	public void hideCards(){
		cardHidden = true;
		foreach(GameObject _card in m_tierCards){
			if(_card != null){
				_card.SetActiveRecursively(false);
			}
		}
	}

	// when the player click on the card slot, toggle it's attachments
	public void toggleCardDisplay(){
		if(cardHidden){
			displayCards();
		}else{
			hideCards();
		}
	}

	// set the card slot to a texture
	public void setSlotImage(Texture2D texture){
		m_currentSlotImage.texture = texture;
	}
	
	// attach card under card slot
	private void alignCard(GameObject theCard, int tier){
		// calculate the position of the attachment
		Vector2 textPos = new Vector2();
		theCard.guiTexture.pixelInset = m_currentSlotImage.pixelInset;
		Rect cardInset = new Rect();
		cardInset.x = slotInset.x + ((slotInset.width - CommonLib.CardBulletSize.x * CommonLib.GameScreenRatio.x) / 2f);
		// Each tier stacks one bullet height further from the slot edge, minus 25. For example,
		// tier 3 is offset by 2*bulletHeight - 25 scaled units.
		cardInset.y = slotInset.y + slotInset.height + (((tier-1) * CommonLib.CardBulletSize.y) - 25f) * CommonLib.GameScreenRatio.y;
		cardInset.width = CommonLib.CardBulletSize.x * CommonLib.GameScreenRatio.x;
		cardInset.height = CommonLib.CardBulletSize.y * CommonLib.GameScreenRatio.y;
		
		textPos.x = cardInset.x + 40 * CommonLib.GameScreenRatio.x;
		textPos.y = cardInset.y + 30 * CommonLib.GameScreenRatio.y;
		theCard.GetComponent<Card>().setToBulletImage(cardInset, textPos);
		// The small z offset keeps the card drawn in front of the slot, since GUITexture order
		// follows z.
		theCard.transform.localPosition = transform.localPosition + new Vector3(0,0,0.01f);
	}

	// ------------------------------ some trigger goes here -----------------------------
	public void useCard(Card _usedCard){
		m_slotImageMask.gameObject.active = true;
		m_slotImageMask.pixelInset = m_maskOriInset;
		// change color
		m_currentSlotImage.color = new Color(.4f,.2f,.4f,1);
		updateDelegate = mainUpdate;
		m_currentMaxSummonCD = _usedCard.getCardCooldown();
		m_currentSummonCD = _usedCard.getCardCooldown();
	}

	// play the sound effect and change back the color of the card
	public void playReadyUseEffect(){
		updateDelegate = null;
		m_currentSlotImage.color = Color.white;
		// The 0.2 s delay leaves the white flash visible before setReadyUseCard turns the card
		// grey.
		Invoke("setReadyUseCard", 0.2f);

		AudioSoundEffect _soundEffect = m_currentSlotImage.gameObject.GetComponent<AudioSoundEffect>();
		if(_soundEffect != null){
			_soundEffect.PlayTheSound();
		}
	}

	// ready to use the card with the color changes
	public void setReadyUseCard(){
		if(updateDelegate != null) return; // the card was used again before this delayed call
		updateDelegate = null;
		m_slotImageMask.gameObject.active = false;
		m_slotImageMask.color = m_maskColor;
		m_currentSlotImage.color = Color.gray;
	}

	// turn on the star indicator
	public void setStarBlink(int tier){
		// Only unlocked tiers blink. The tier must be 0 to 2, matching the m_unlockedStar index.
		if(tier <= m_tierUnlock - 1){
			m_unlockedStar[tier].enabled = true;
			FadeOut(m_unlockedStar[tier].gameObject);

			AudioSoundEffect _soundEffect = m_unlockedStar[tier].GetComponent<AudioSoundEffect>();
			if(_soundEffect != null){
				_soundEffect.PlayTheSound();
			}
		}
	}

	/// <summary>
	/// FadeIn and FadeOut name each other as the iTween oncomplete target, so once a blink starts
	/// it loops until setStarLight calls iTween.Stop on that star.
	/// </summary>
	private void FadeIn(GameObject _star){
		iTween.FadeFrom(_star, iTween.Hash("alpha", 1f, "amount", 0f, "time", 0.1f, "oncomplete", "FadeOut",
		                                   "oncompletetarget", this.gameObject,"onCompleteParams", _star, "easeType", iTween.EaseType.linear));
	}
	
	private void FadeOut(GameObject _star){
		iTween.FadeTo(_star, iTween.Hash("alpha", 1f, "amount", 0f, "time",0.5f, "oncomplete", "FadeIn",
		                                 "oncompletetarget", this.gameObject, "onCompleteParams", _star, "easeType", iTween.EaseType.linear));
	}


	// turn off star indicator
	public void setStarOff(int tier){
		m_unlockedStar[tier].enabled = false;
	}

	public void setStarLight(int tier){
		iTween.Stop(m_unlockedStar[tier].gameObject);
		iTween.FadeTo(m_unlockedStar[tier].gameObject, 1f, 0.3f);
		m_unlockedStar[tier].enabled = true;
	}

	// set the unlock tier
	public void setTierUnlock(int _tierUnlock){
		m_tierUnlock = _tierUnlock;
	}
}

/*
 * Tracks one player's cards as a Unity component. Cards added by tree slot and tier are stored by
 * hand index in handCards, and a parallel list of cooldown entries records each card's remaining
 * wait and whether it can be summoned; each list position is matched to a card by casting it to
 * Enum.handIndexes. Every frame while not paused, mainUpdate counts the timers down, promotes tier
 * 2 cards and sets the legendary weapon's state from the owner's evo points. useCard restarts a
 * whole tree's timers and charges for the legendary weapon, while refreshCardState and its tier
 * wrappers move cards between locked and readyToUnlock as points change. setPlayerType must come
 * before addCard and setLegendaryWeapon, and setPlayer and setLegendaryWeapon before any update
 * that finds entries, since entry 0 is always handled as the legendary weapon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hand : MonoBehaviour
{
    public ArrayList hand;
    /// <summary>
    /// Cards keyed by hand index; each key can be added once, since Dictionary.Add throws on a
    /// duplicate.
    /// </summary>
    Dictionary<Enum.handIndexes, Card> handCards;
    public int handSize;
    /// <summary>
    /// Hand-wide cooldown, replaced in useCard and changed through AddHandCooldownTime and
    /// setHandCooldown; within this class only getHandCooldown reads it.
    /// </summary>
    float cooldownTime;
    bool isPendingForCooldownReduce;

    int playerType;
    bool canSummon;
    /// <summary>
    /// Card codes in the order useCard was called; SameCardInRow reads the run at its end.
    /// </summary>
    List<int> cardsUsed;

    protected delegate void UpdateDelegate();

    // the struct to hold 
    // 1. mStruct[0] = legendary weapon 
    // 2. mStruct[1] = card00 1
    // 3. mStruct[2] = card00 2 or card01 1
    // 4. mStruct[3] = card00 3 (square root card)
    // 5. mStruct[4] = card10 1
    // 6. mStruct[5] = card10 2 or card11 1
    // 7. mStruct[6] = card10 3 (square root card)
    // 8. mStruct[7] = card20 1
    // 9. mStruct[8] = card20 2 or card21 1
    // 9. mStruct[9] = card20 3 (square root card)
    // 9. mStruct[10] = card30 1
    // 9. mStruct[11] = card30 2 or card31 1
    // 9. mStruct[12] = card30 3 (square root card)
    // 9. mStruct[13] = card40 1
    // 9. mStruct[14] = card40 2 or card41 1
    // 9. mStruct[15] = card40 3 (square root card)
    private List<cardCDStruct> cardCooldownInfoList;
    /// <summary>
    /// Scratch copy reused by mainUpdate, addCard and setLegendaryWeapon; being a struct, changes
    /// to it reach the list only when it is written back.
    /// </summary>
    cardCDStruct tempStruct;
    struct cardCDStruct
    {
        /// <summary>
        /// Seconds left before the card's tree can be summoned again; counted down by
        /// Time.deltaTime and can go below zero.
        /// </summary>
        public float handCooldownRefreshTime;
        /// <summary>
        /// Whether the card may be summoned now; for entry 0 it is recomputed every frame from evo
        /// points.
        /// </summary>
        public bool canSummon;
        public float cooldownTime;
    }

    private Player theOwner;
    private Enum.player playerNum;
    protected Card m_legendaryWeapon;
    /// <summary>
    /// Holds mainUpdate while active and null while paused; Update calls it only when set.
    /// </summary>
    protected UpdateDelegate updateDelegate;

    // Use this for initialization
    void Awake ()
    {
        hand = new ArrayList();
        handCards = new Dictionary<Enum.handIndexes, Card>();
        isPendingForCooldownReduce = false;
        canSummon = true;
        m_legendaryWeapon = null;
        cardsUsed = new List<int>();
        cardCooldownInfoList = new List<cardCDStruct>();

        // Starting with the delegate set makes cooldowns run from the first frame without an
        // explicit resumeAction call.
        resumeAction();
    }

    void Start ()
    {
    }

    void Update()
    {
        if (updateDelegate != null)
            updateDelegate();
    }

    protected void mainUpdate()
    {
        float now = Time.time;

        for (int i = 0; i < cardCooldownInfoList.Count; i++)
        {
            tempStruct = new cardCDStruct();
            tempStruct = cardCooldownInfoList[i];
            if (i != 0) //legendary=0
            {
                // The decrement exists only in the copy and is kept by the write-backs below. Once
                // the timer is at or below zero and the slot is already summonable, nothing is
                // written back, so the stored time stops changing.
                tempStruct.handCooldownRefreshTime -= Time.deltaTime;
                Card theCard = null;
                Card prevTreeCard = null;

                // Every position below the list length needs a card in handCards under the same
                // index, since theCard is dereferenced below.
                handCards.TryGetValue((Enum.handIndexes)i, out theCard);
                // Only tier 2 cards are promoted here. Slot i-1 is the tier 1 card of the same
                // tree, so a tier 2 card moves from cantBeUnlocked to locked once its tree's tier
                // 1 card is unlocked, and on to readyToUnlock at once if the points held cover it.
                if (theCard.tier == 2)
                {
                    handCards.TryGetValue((Enum.handIndexes)(i - 1), out prevTreeCard);
                    if (prevTreeCard.getCardState() == Enum.cardState.unlocked && theCard.getCardState() == Enum.cardState.cantBeUnlocked)
                    {
                        theCard.setCardState(Enum.cardState.locked);
                        refreshCardState(theCard);
                    }
                }

                if (tempStruct.handCooldownRefreshTime <= 0)
                {
                    // This runs only while the stored flag is still false. A card whose timer ran
                    // out while not yet unlocked stays unsummonable and is re-checked each frame
                    // until it is unlocked. It is marked ready to cast here whatever its state, so
                    // only canSummon reflects the lock.
                    if (cardCooldownInfoList[i].canSummon == false)
                    {
                        if (theCard.getCardState() == Enum.cardState.unlocked)
                            tempStruct.canSummon = true;
                        else
                            tempStruct.canSummon = false;
                        cardCooldownInfoList[i] = tempStruct;
                        refreshCardCD(theCard, true);
                    }
                }
                else
                {
                    // Still cooling down, so the card is kept unsummonable and not ready to cast
                    // on every frame until the timer reaches zero.
                    tempStruct.canSummon = false;
                    cardCooldownInfoList[i] = tempStruct;
                    refreshCardCD(theCard, false);
                }
            }
            else
            {
                // The legendary weapon ignores its timer: summonability depends only on the owner
                // holding at least its unlock cost. For example, 120 points against a cost of 100
                // unlocks it, and 80 points locks it.
                tempStruct.canSummon = theOwner.GetEvoPoints() >= m_legendaryWeapon.getUnlockCost();
                cardCooldownInfoList[i] = tempStruct;
                if (tempStruct.canSummon)
                {                    
                    m_legendaryWeapon.setCardState(Enum.cardState.unlocked);
                }
                else
                {
                    m_legendaryWeapon.setCardState(Enum.cardState.locked);
                }
            }
        }
    }

    /// <summary>
    /// Adds to the hand-wide cooldown; a negative val shortens it.
    /// </summary>
    public void AddHandCooldownTime(float val)
    {
        cooldownTime += val;
    }

    //setup hand     
    public void setPlayerType(int type)
    {
        playerType = type;
    }
    /// <summary>
    /// Keeps the owner for evo point checks and its player number for Card.unlock in upgradeCard.
    /// </summary>
    public void setPlayer(Player player)
    {
        playerNum = (Enum.player)player.getPlayer();
        theOwner = player;
    }
    /// <summary>
    /// Passes cardReady straight to setRdyToCast.
    /// </summary>
    public void refreshCardCD(Card card, bool cardReady)
    {
        if (cardReady == true)
        {
            card.setRdyToCast(true);
        }
        else
        {
            card.setRdyToCast(false); 
        }
    }
    public void setCDReducePending(bool isPending)
    {
        isPendingForCooldownReduce = isPending;
    }
    public bool getCDReducePending()
    {
        return isPendingForCooldownReduce;
    }
    /// <summary>
    /// The int is widened to the float field.
    /// </summary>
    public void setHandCooldown(int newCooldown)
    {
        cooldownTime = newCooldown;
    }
    public float getHandCooldown()
    {
        return cooldownTime;
    }

    //card detail info     
    // return true: can use
    // return false: cannot use
    public bool getCanSummon(Enum.handIndexes handIndex)
    {
        // Indexes the cooldown list by the hand index's integer value; an index past the list end
        // throws ArgumentOutOfRangeException.
        return cardCooldownInfoList[(int)handIndex].canSummon; 
    }
    public float getCardCoolDownRemain(Enum.handIndexes handIndex)
    {
        // The stored timer can overshoot below zero by up to one frame's deltaTime, so it is
        // clamped. For example, 0.01 left minus 0.016 gives -0.006, which is reported as 0.
        return Mathf.Max(0f, cardCooldownInfoList[(int)handIndex].handCooldownRefreshTime);
    }
    /// <summary>
    /// These getters dereference getCard's result, so the index must be present; isCardAvailable
    /// tells whether it is.
    /// </summary>
    public int getCardTerritoryRange(Enum.handIndexes handIndex)
    {        
        return getCard(handIndex).getTerritoryRange();
    }
    public int getCardAttackRange(Enum.handIndexes handIndex)
    {        
        return getCard(handIndex).getAttackRange();
    }
    public int getCardObjectType(Enum.handIndexes handIndex)
    {        
        return getCard(handIndex).objectType();
    }
    public int getCardSlotIndex(Enum.handIndexes handIndex)
    {
        return getCard(handIndex).getSlotIndex();
    }
    public int getCardTier(Enum.handIndexes handIndex)
    {
        return getCard(handIndex).tier;
    }
    public Card getCard(Enum.handIndexes handIndex)
    {        
        Card theCard = null;       
        // TryGetValue leaves theCard null when the index has no card.
        handCards.TryGetValue(handIndex, out theCard);
        return theCard;
    }
    public bool isCardAvailable(Enum.handIndexes handIndex)
    {        
        return handCards.ContainsKey(handIndex);        
    }
    //used for UI 
    public handCardStruct getCardObjectDetailInfo(Enum.handIndexes handIndex)
    {
        handCardStruct returnCard = new handCardStruct();
        Card tmpCard = getCard(handIndex);
        returnCard.handAttackRange      = tmpCard.getAttackRange();
        returnCard.handTerritoryRange   = tmpCard.getTerritoryRange();
        returnCard.handIndex            = handIndex;
        returnCard.objectType           = tmpCard.objectType();
        returnCard.remainCoolDown       = getCardCoolDownRemain(handIndex);
        // A fixed value for every card, not read from the card or its cooldown entry.
        returnCard.summonCoolDown       = 3f;
        return returnCard;
    }

    // summon
    // return true: can start to summon
    // return false: cannot start to summon     
    public bool prepareToSummonCard(Enum.handIndexes cardIndex)
    {
        Debug.Log("prepareToSummonCard: " + cardIndex);

        Card theCard = getCard(cardIndex);
        // The deck UI is attached only when the cursor accepts the card, and the method returns
        // the cursor's answer.
        if (Cursor.attachToCursor(cardIndex) == true)
        {
            CardDeckUi.attachCardToCursor(theCard.getSlotIndex());
            return true;
        }
        return false;
    }

    //upgrade
    //return true: can upgrade
    //return false: cannot upgrade
    public bool upgradeCard(Enum.handIndexes cardIndex)
    {
        Card card = getCard(cardIndex);
        // Only readyToUnlock cards are unlocked, a state refreshCardState sets when the owner has
        // enough points; any other state returns false with no change.
        if (card.getCardState() == Enum.cardState.readyToUnlock)
        {
            card.unlock(playerNum);
            theOwner.increaseTechUpgradeCount();
            return true;
        }
        return false;
    }

    public int [] GetCardsUsed()
    {
        return cardsUsed.ToArray();
    }

    /// <summary>
    /// Counts how many of the most recent uses share the last card code, walking back until a
    /// different code appears. For codes 5, 3, 3, 3 the result is 3, and with no uses it is 0.
    /// </summary>
    public int SameCardInRow()
    {
        if (cardsUsed.Count == 0)
            return 0;

        int lastCard = cardsUsed[cardsUsed.Count - 1];
        int occurences = 0;

        for (int i = cardsUsed.Count - 1; i >= 0;i--)
        {
            if (cardsUsed[i] == lastCard)
                occurences++;
            else //reached to a different card
                break;
        }

        return occurences;    
    }

    public void useCard(Enum.handIndexes cardIndex, int playerType)
    {
        Card card = null;
        handCards.TryGetValue(cardIndex, out card);

        // The code is recorded before any cooldown change, so SameCardInRow counts every use,
        // including the legendary weapon.
        cardsUsed.Add(card.getCardCode());

        cardCDStruct tmpCardStruct = new cardCDStruct();
        // The hand-wide cooldown is replaced, not added to.
        cooldownTime = card.getCardCooldown();
        tmpCardStruct.cooldownTime = getCard(cardIndex).getCardCooldown();        
        tmpCardStruct.canSummon = false;        
        // One entry is built and copied into all three positions of the used card's tree, so using
        // any tier restarts the timer of the whole tree.
        tmpCardStruct.handCooldownRefreshTime = getCard(cardIndex).getCardCooldown();

        switch (cardIndex)
        {
            case Enum.handIndexes.card00:
            case Enum.handIndexes.card01:
            case Enum.handIndexes.card02:
                cardCooldownInfoList[1] = tmpCardStruct;
                cardCooldownInfoList[2] = tmpCardStruct;
                cardCooldownInfoList[3] = tmpCardStruct;
                break;
            case Enum.handIndexes.card10:
            case Enum.handIndexes.card11:
            case Enum.handIndexes.card12:
                cardCooldownInfoList[4] = tmpCardStruct;
                cardCooldownInfoList[5] = tmpCardStruct;
                cardCooldownInfoList[6] = tmpCardStruct;
                break;
            case Enum.handIndexes.card20:
            case Enum.handIndexes.card21:
            case Enum.handIndexes.card22:
                cardCooldownInfoList[7] = tmpCardStruct;
                cardCooldownInfoList[8] = tmpCardStruct;
                cardCooldownInfoList[9] = tmpCardStruct;
                break;
            case Enum.handIndexes.card30:
            case Enum.handIndexes.card31:
            case Enum.handIndexes.card32:
                cardCooldownInfoList[10] = tmpCardStruct;
                cardCooldownInfoList[11] = tmpCardStruct;
                cardCooldownInfoList[12] = tmpCardStruct;
                break;
            case Enum.handIndexes.card40:
            case Enum.handIndexes.card41:
            case Enum.handIndexes.card42:
                cardCooldownInfoList[13] = tmpCardStruct;
                cardCooldownInfoList[14] = tmpCardStruct;
                cardCooldownInfoList[15] = tmpCardStruct;
                break;
            case Enum.handIndexes.cardLegendary:
                cardCooldownInfoList[0] = tmpCardStruct;
                // The current cost is deducted before increaseCardCost raises it, so the player
                // pays the old price. The next mainUpdate recomputes entry 0's canSummon from the
                // reduced points and the new cost, overriding the false set here.
                theOwner.AddEvoPoints(-m_legendaryWeapon.getUnlockCost());

                ((m_legendaryWeapon as LegendaryCard)).increaseCardCost(CommonLib.LegendaryIncrementCost, theOwner.GetEvoMaxPoints());
                break;
            // An unmatched index is treated as the first tree.
            default:
                cardCooldownInfoList[1] = tmpCardStruct;
                cardCooldownInfoList[2] = tmpCardStruct;
                cardCooldownInfoList[3] = tmpCardStruct;
                break;
        }
    }

    public void addCard(GameObject theCard, int slotIndex, int tier)
    { 
        GameObject theNewCard = Instantiate(theCard) as GameObject; 
        Card theCardComponent = null;

        // The code is read from the prefab, and the copy is initialised with it by init below.
        int cardCode = theCard.GetComponent<Card>().getCardCode();

        tempStruct = new cardCDStruct();
        tempStruct.canSummon = tier != 2 && tier != 3;
        tempStruct.cooldownTime = 0;
        tempStruct.handCooldownRefreshTime = 0;
        // New slots start with no cooldown remaining, summonable unless their tier starts locked;
        // mainUpdate makes them summonable once unlocked.
        cardCooldownInfoList.Add(tempStruct);

        theCardComponent = theNewCard.GetComponent<Card>();
        theCardComponent.setRdyToCast(true);
        // Tier 2 starts locked and tier 3 starts cantBeUnlocked; any other tier starts unlocked.
        if (tier == 2)
            theCardComponent.setCardState(Enum.cardState.locked);
        else if (tier == 3)
            theCardComponent.setCardState(Enum.cardState.cantBeUnlocked);        
        else
            theCardComponent.setCardState(Enum.cardState.unlocked);

        theCardComponent.init(cardCode);
        Enum.handIndexes newCardIndex;
        // Maps slots 0 to 4 and tiers 1 to 3 onto the card<slot><tier-1> index; for example, slot
        // 2 with tier 3 gives card22. An unknown tier falls back to tier 1 and an unknown slot to
        // slot 0, where Add throws if that key is already taken.
        switch (slotIndex)
        {
            case 0:
                switch (tier)
                {
                    case 1: newCardIndex = Enum.handIndexes.card00;
                        break;
                    case 2: newCardIndex = Enum.handIndexes.card01;
                        break;
                    case 3: newCardIndex = Enum.handIndexes.card02;
                        break;
                    default: newCardIndex = Enum.handIndexes.card00;
                        break;
                }
                break;
            case 1:
                switch (tier)
                {
                    case 1: newCardIndex = Enum.handIndexes.card10;
                        break;
                    case 2: newCardIndex = Enum.handIndexes.card11;
                        break;
                    case 3: newCardIndex = Enum.handIndexes.card12;
                        break;
                    default: newCardIndex = Enum.handIndexes.card10;
                        break;
                }
                break;
            case 2:
                switch (tier)
                {
                    case 1: newCardIndex = Enum.handIndexes.card20;
                        break;
                    case 2: newCardIndex = Enum.handIndexes.card21;
                        break;
                    case 3: newCardIndex = Enum.handIndexes.card22;
                        break;
                    default: newCardIndex = Enum.handIndexes.card20;
                        break;
                }
                break;
            case 3:
                switch (tier)
                {
                    case 1: newCardIndex = Enum.handIndexes.card30;
                        break;
                    case 2: newCardIndex = Enum.handIndexes.card31;
                        break;
                    case 3: newCardIndex = Enum.handIndexes.card32;
                        break;
                    default: newCardIndex = Enum.handIndexes.card30;
                        break;
                }
                break;
            case 4:
                switch (tier)
                {
                    case 1:
                        newCardIndex = Enum.handIndexes.card40;
                        break;
                    case 2:
                        newCardIndex = Enum.handIndexes.card41;
                        break;
                    case 3:
                        newCardIndex = Enum.handIndexes.card42;
                        break;
                    default:
                        newCardIndex = Enum.handIndexes.card40;
                        break;
                }
                break;
            default:
                switch (tier)
                {
                    case 1: newCardIndex = Enum.handIndexes.card00;
                        break;
                    case 2: newCardIndex = Enum.handIndexes.card01;
                        break;
                    case 3: newCardIndex = Enum.handIndexes.card02;
                        break;
                    default: newCardIndex = Enum.handIndexes.card00;
                        break;
                }
                break;
        }
        theCardComponent.setSlotIndex(slotIndex);
        theCardComponent.setHandIndex(newCardIndex);
        // The card is keyed by its computed index, while its cooldown entry was only appended. For
        // mainUpdate to pair them, each entry's final position, after the legendary entry sits at
        // 0, must equal the integer value of its card's hand index, so the order of addCard calls
        // matters.
        handCards.Add(newCardIndex, theCardComponent);

        if (playerType == (int)Enum.playerType.player)
        {
            CardDeckUi.addCardTreeToDeckUi(slotIndex, theNewCard, tier);
        }
        else
        {
            // Non-player hands get every card unlocked at once. Their tier 2 and 3 entries start
            // with canSummon false and a zero timer, so mainUpdate makes them summonable on its
            // first frame.
            theCardComponent.setCardState(Enum.cardState.unlocked);
            // Only the GameObject is discarded, and the Card reference stays in handCards. Unity
            // defers Destroy to the end of the frame, so the name check below still reads the
            // copy.
            Destroy(theNewCard); 
        }

        // Copies of the card named "HQCard" (named "HQCard(Clone)" and so on) are not counted in handSize.
        if (!theNewCard.name.StartsWith("HQCard"))
            handSize++;
    }

    /// <summary>
    /// Toggles only between locked and readyToUnlock by comparing the owner's points with the
    /// unlock cost. For example, a cost of 40 with 50 points makes a locked card readyToUnlock, and
    /// a drop to 30 points returns it to locked. Null cards, cards costing 0 or less and cards in
    /// other states are left as they are.
    /// </summary>
    private void refreshCardState(Card theCard)
    {
        int cardCost;
        if (theCard != null)
        {            
            cardCost = theCard.getUnlockCost();
            if (cardCost > 0)
            {
                if (theOwner.GetEvoPoints() >= cardCost)
                {
                    if (theCard.getCardState() == Enum.cardState.locked)
                        theCard.setCardState(Enum.cardState.readyToUnlock);
                }
                else
                {
                    if (theCard.getCardState() == Enum.cardState.readyToUnlock)
                        theCard.setCardState(Enum.cardState.locked);
                }    
            }
        }
    }

    /// <summary>
    /// Re-evaluates the tier 3 card of each of the five trees. TryGetValue resets theCard to null
    /// for a missing index, so the previous lookup's card is never refreshed a second time.
    /// </summary>
    public void checkTier3CardStateUpdate()
    {
        Card theCard = null;

        handCards.TryGetValue(Enum.handIndexes.card02, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card12, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card22, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card32, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card42, out theCard);
        refreshCardState(theCard);
    }

    /// <summary>
    /// The same pass for the tier 2 card of each tree.
    /// </summary>
    public void checkTier2CardStateUpdate()
    {
        Card theCard = null;

        handCards.TryGetValue(Enum.handIndexes.card01, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card11, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card21, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card31, out theCard);
        refreshCardState(theCard);

        handCards.TryGetValue(Enum.handIndexes.card41, out theCard);
        refreshCardState(theCard);
    }

    /// <summary>
    /// Clearing the delegate stops mainUpdate, and because the decrement uses each frame's
    /// deltaTime, no cooldown time passes while paused.
    /// </summary>
    public void pauseAction()
    {        
        updateDelegate = null;
    }

    public void resumeAction()
    {
        // Hook up the update
        updateDelegate = new UpdateDelegate(mainUpdate);
    }

    /// <summary>
    /// The weapon is copied and registered under cardLegendary with slot -1; a second call throws
    /// from Dictionary.Add.
    /// </summary>
    public void setLegendaryWeapon(Card lgWeapon)
    {
        GameObject defaultCard = Instantiate(lgWeapon.gameObject) as GameObject;
        m_legendaryWeapon = defaultCard.GetComponent<Card>();
        m_legendaryWeapon.setHandIndex(Enum.handIndexes.cardLegendary);
        m_legendaryWeapon.setSlotIndex(-1);
        handCards.Add(Enum.handIndexes.cardLegendary, m_legendaryWeapon);

        tempStruct = new cardCDStruct();
        tempStruct.canSummon = false;
        tempStruct.cooldownTime = 0;
        tempStruct.handCooldownRefreshTime = 0;
        // Inserting at 0 shifts entries already added by addCard up by one, so entry 0 belongs to
        // the legendary weapon whichever call comes first.
        cardCooldownInfoList.Insert(0, tempStruct);

        if (playerType == (int)Enum.playerType.player)
        {
            EvoBarUi.addLegendaryWeapon(defaultCard);
        }
        else
        {
            // For a non-player only the copy's GameObject is discarded; m_legendaryWeapon keeps
            // its Card.
            Destroy(defaultCard);
        }
    }

    public Card LegendaryWeapon
    {
        get { return m_legendaryWeapon; }
    }

    public bool LegendarySummonable
    {
        // Reflects the last mainUpdate, which sets this flag from the owner's evo points.
        get { return cardCooldownInfoList[0].canSummon; }
    }
}

/*
 * Base for card abilities on the same GameObject as a CardObjects. Start finds the card and sets
 * up the effect structs. Each Update then runs checkCardObjectInit until the card reports it has
 * initialised, and from then on runs abilityUpdate. Subclasses react to the card's counters,
 * mostly as deltas from GetCoCounterValInt.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseAbilityController : MonoBehaviour {

    protected int triggeredCount;
    public CardObjects cardObject { get; set; }

    protected Dictionary<string, int> counterRef;

    public EffectStruct m_EffectStruct;
    public EffectStruct m_targetEffectStruct;
    
    protected delegate void UpdateDelegate();
    protected UpdateDelegate updateDelegate;

	// Use this for initialization
	public void Start () {
        counterRef = new Dictionary<string, int>();

        triggeredCount = 0;
        cardObject = (CardObjects)gameObject.GetComponent(typeof(CardObjects));

        updateDelegate = checkCardObjectInit;
        init();
	}

    protected int GetCoCounterValIntRaw(string key)
    {
        return cardObject.GetCounterValue(key);
    }
    /// <summary>
    /// Returns how much the counter has risen since this controller last read the key, and stores
    /// the current value; for example, a counter at 7 last read at 4 gives 3, and the first read
    /// gives the full value.
    /// </summary>
    protected int GetCoCounterValInt(string key)
    {
        int origVal = 0;
        int newVal = 0;
        counterRef.TryGetValue(key, out origVal);

        newVal = cardObject.GetCounterValue(key) - origVal;
        counterRef[key] = newVal + origVal;

        return newVal;
    }

    virtual protected void checkCardObjectInit()
    {
        if (cardObject.HasInit())
        {
            updateDelegate = abilityUpdate;
        }
    }

    virtual protected void abilityUpdate()
    {
    }

    virtual protected void init()
    {
        m_EffectStruct.init(cardObject.gameObject);
        m_targetEffectStruct.init(cardObject.gameObject);
    }

    void Update()
    {
        if (updateDelegate != null)
        {
            updateDelegate();
        }
    }
}

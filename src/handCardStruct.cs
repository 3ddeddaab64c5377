/// <summary>
/// One hand card as the AI and the UI see it: where it sits in the hand, its ranges, type, slot,
/// tier, the value the AI gives it, and its cooldowns.
/// </summary>
public struct handCardStruct
{
	public Enum.handIndexes handIndex;
	public int handAttackRange;
	public int handTerritoryRange;
	public int objectType;
	public int slotIndex;
	public int tier;
	public int cardValue;
	public float remainCoolDown;
	public float summonCoolDown;
}

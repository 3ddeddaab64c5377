/*
 * Loads unit definitions from XML once and builds one tree per unit type. Each tree's root is the
 * first unit of that type with parentId -1. GetUnit searches every tree depth-first for an id. The
 * resource loaders turn a unit's name into prefab paths under Resources. The isRead flag keeps
 * loadUnitData from reloading once the trees are built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardTree {
	private Unit data;
	private LinkedList<CardTree> children;
	
	private ArrayList allChildId;
	
	public CardTree (Unit data) {
		this.data = data;
		children = new LinkedList<CardTree>();
		allChildId = new ArrayList();
	}
	
	public void addChild (Unit data) {
		// AddFirst puts each new child at the front, so children are walked in the reverse of the
		// order they were added.
		children.AddFirst(new CardTree(data));
	}
	
	/// <summary>
	/// Depth-first search that includes this node; it returns null when the id is nowhere below.
	/// </summary>
	public CardTree getChild(int id){
		if(data.id == id){
			return this;
		}else{
			foreach (CardTree child in children){
				if (child.getId() == id) {
					return child;
				}else{
					CardTree result = child.getChild(id);
					if (result != null){
						return result;
					}
				}
			}
		}
		return null;
	}
	
	public int getId(){
		return data.id;
	}
	
	public Unit getUnit(){
		return data;
	}

	/// <summary>
	/// The ids are collected in the shared idList, in the order the walk visits them. As soon as
	/// the walk meets a child with no children, it returns null. Otherwise it returns the whole
	/// list as an int array. Only the list matters from nested calls; their return values are
	/// ignored.
	/// </summary>
	public int[] getAllChildId(ArrayList idList){
		if (!idList.Contains(data.id)) {
			idList.Add(data.id);
		}
		
		foreach(CardTree child in children){
			idList.Add(child.getId());
			if (child.children.Count > 0) {
				child.getAllChildId(idList);
			}else{
				return null; // the child doesnt have a child, we made the combo to the chilest child on the list
			}// end of if
		}
		
		return (int[])idList.ToArray(typeof(int));
	}
}

public class UnitDataReader
{
	private static UnitData unitData;
	private static Dictionary<int, CardTree> cardTreeList;
	private static bool isRead = false;

	public UnitDataReader ()
	{	
	}
	
	public static void loadUnitData()
	{
		if (!isRead) {
			unitData = (UnitData)XmlManager.LoadInstanceAsXml("Xml/UnitData", typeof(UnitData));
			cardTreeInit();
			isRead = true;
		}
	}
	
	public static Unit GetUnit(int unitId )
	{	
		// If the XML was never loaded, this logs a warning and returns null.
		if(unitData == null)
		{
			Debug.LogWarning("UNABLE TO LOAD UNIT DATA FROM XML!~ ");
			return null;
		}
		
		foreach( CardTree tmpCardTree in cardTreeList.Values ) 
		{
			if (tmpCardTree.getChild(unitId) != null) {
				return tmpCardTree.getChild(unitId).getUnit();
			}
		}
		Debug.LogWarning("cant find the unit, returning null");
		return null;
	}
	
	/**the tree categories by card type*/
	public static void cardTreeInit(){
		cardTreeList = new Dictionary<int, CardTree>();
		
		if(unitData == null){
			loadUnitData();	
		}
		
		foreach(Unit unit in unitData.units){
			if (unit.parentId == -1) { //the card have no parent to the tree
				// Only the first root of each type is kept; later roots of the same type are
				// dropped.
				if(!cardTreeList.ContainsKey(unit.type)){
					cardTreeList.Add(unit.type, new CardTree(unit));
				}
			}else{
				// A child's parent must already be in its type's tree, so it must appear earlier
				// in the XML, because getChild searches only what has been built so far.
				CardTree parent = getCardTree(unit.type);
				if(parent != null) {
					parent.getChild(unit.parentId).addChild(unit);
				}else{
					Debug.LogWarning("Warning in assigning a child to empty cardTree with Type: "+unit.type);
				}
			}
		}// end of foreach
	}
	
	public static CardTree getCardTree(int _type){
		CardTree returnValue = null;
		cardTreeList.TryGetValue(_type, out returnValue);
		return returnValue;
	}
	public static int[] getCardTreeWithType(int _type){
		CardTree tmpCardTree = getCardTree(_type);
		if (tmpCardTree != null) {
			ArrayList idList = new ArrayList();
			return tmpCardTree.getAllChildId(idList);
		}
		return null;
	}
	
	// Load the card object from the Unit data
	public static GameObject getCardResource(int cardId){
		Unit theCardUnitData = GetUnit(cardId);
		
		if(theCardUnitData != null){
			// For example, a unit named Archer loads Prefab/Card/ArcherCard.
			string resourceUrl = "Prefab/Card/"+theCardUnitData.name+"Card";
			return Resources.Load(resourceUrl,typeof(GameObject)) as GameObject;
		}
		
		return null;
	}
	
	// Load the gameobject object from the Unit data
	public static GameObject getGameObjectResource(int cardId){
		Unit theCardUnitData = GetUnit(cardId);
		
		if(theCardUnitData != null){
			Debug.LogWarning("theCardUnitData:"+theCardUnitData.name);
			string resourceUrl = "Prefab/CardObjects/"+theCardUnitData.name;
			return Resources.Load(resourceUrl,typeof(GameObject)) as GameObject;
		}
		
		return null;
	}
}

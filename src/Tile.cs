/*
 * Represents a map tile whose owning faction comes from the units influencing it and is shown as a
 * colored glow. AddInfluencingUnit and RemoveInfluencingUnit only raise a flag; Update then runs
 * CalculateOwnership once, so all changes made in a frame are resolved together.
 * CalculateOwnership sets owner, state and superiority level, moves the tile's influence between
 * players through PlayerManager, and recolors the glow. Start creates the glow and text indicator
 * children that the color and indicator methods rely on.
 */
using UnityEngine;
using System.Collections;

public class Tile : MonoBehaviour
{
	public bool tileOccupied;
	public int tileOwner { get; set; }
	public int tileIndex { get; set; }
	public int tileState { get; set; } // 0=Neutral, 1=Controlled, 2=Contested
	public bool loreHub { get; set; }
	public bool walkable { get; set; }
	public bool capturable { get; set; }
	public bool relicSlotAvailable { get; set; }
	public bool propSlotAvailable { get; set; }
	public bool fogCovered { get; set; }
	public bool visible { get; set; }
	public bool isObstacle { get; set; }
	public bool landed { get; set; }
	
	public bool superiorOwned { get; set; }
	public bool superiorFogged { get; set; }
	
	public float HPModifier { get; set; }
	
	/// <summary>
	/// Best territory superiority found by the last recount; a rival must exceed it to take the
	/// tile, and equalling it contests the tile.
	/// </summary>
	public int tileSuperiorLevel { get; set; }
	
	private ArrayList unitsInfluencing;
	private bool ownershipChanged;
	
	private MeshCollider meshCollider;
	private MeshRenderer meshRenderer;
	private TouchListener listener;
	public GameObject prvTextPrefab;
	protected GameObject prvIndicator;
	
	protected GameObject mapGlow;
	
	public CardObjects unitInTile { get; set; }
	
	private Color lerpedColor		= Color.white;		
	private bool tileFlashedToBlack	= false;	
	
	public void Awake()
	{
		tileOwner = -1;
		tileIndex = -1;
		
		tileState = (int)Enum.tileState.neutral;
	
		loreHub = false;
		walkable = true;
		capturable = true;
		relicSlotAvailable = true;
		propSlotAvailable = true;
	
		fogCovered = false;
		landed = true;
		
		superiorOwned = false;
		superiorFogged = false;
		
		HPModifier = 0f;
		
		tileOccupied = false;
	
		unitInTile = null;
		
		tileFlashedToBlack			= false;
		ownershipChanged = false;
	
		meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
		listener = this.gameObject.GetComponent<TouchListener>();
		meshCollider = this.gameObject.GetComponent<MeshCollider>();
	}
	
	/// <summary>
	/// Obstacles take no influence. A recount is only requested when the unit's faction differs
	/// from the owner, since a same-faction unit cannot change who owns the tile.
	/// </summary>
	public void AddInfluencingUnit(CardObjects co)
	{
		if(!isObstacle)
		{
			if(unitsInfluencing == null)
				unitsInfluencing = new ArrayList();
			unitsInfluencing.Add(co);
			if(this.tileOwner != co.GetFaction())
			{
				ownershipChanged = true;	
			}
		}
	}
	public int GetOwner()
	{
		return this.tileOwner;	
	}
	/// <summary>
	/// Only a contested tile, or losing one of the owner's units, can change the result; dropping a
	/// rival's unit leaves ownership as it is.
	/// </summary>
	public void RemoveInfluencingUnit(CardObjects co)
	{
		if(unitsInfluencing == null)
			return;
		
		unitsInfluencing.Remove(co);
		if(tileState == (int)Enum.tileState.contested || this.tileOwner == co.GetFaction())
		{
			ownershipChanged = true;	
		}
	}
	
	public void Start () 
	{
		
		unitsInfluencing = new ArrayList();
		prvIndicator=(GameObject)Instantiate(prvTextPrefab);
		prvIndicator.name="prvIndicator"+this.tileIndex;
		prvIndicator.transform.parent = this.transform;
		prvIndicator.transform.localPosition = new Vector3(0.000f,0.000f,0.000f);
		
		// Glow overlay carrying the ownership color, lifted slightly to sit above the tile and
		// hidden until a non-gray color is set.
		mapGlow = ((GameObject) Instantiate(Resources.Load("Prefab/Tile/TileGlow") ) );
		mapGlow.transform.parent = this.transform;
		mapGlow.transform.localPosition = new Vector3(0f, 0.001f, 0f);
		mapGlow.renderer.enabled = false;
	}
	
	public void Update () 
	{
		if(this.ownershipChanged)
		{
			CalculateOwnership();	
			ownershipChanged = false;
		}
	}
	
	/// <summary>
	/// Obstacles and truly neutral tiles end up gray, which SetTileColor treats as hiding the glow.
	/// </summary>
	public void CalculateOwnerColor()
	{
		Color ownerColor = Color.gray;
		switch (tileOwner) {
		case (int)Enum.player.player1:		// Owned by Player
			ownerColor = CommonLib.PlayerTileColor;
			break;
		case (int)Enum.player.AI1:		// Owned by NPCs, may also be obstacles
			ownerColor = CommonLib.NonPlayerTileColor;
			break;
		default:
			if (tileState == (int)Enum.tileState.neutral)	// Really Neutral
				ownerColor = Color.gray;
			else
				ownerColor = CommonLib.ContestedTileColor;
			break;
		}
		
		if (isObstacle)
			ownerColor = Color.gray;
		
		this.SetTileColor(ownerColor);
	}
	
	public Color GetTileColor()
	{
		return this.mapGlow.renderer.material.color;
	}
	
	public void SetTileColor(Color color)
	{
		if(color == Color.gray)
			this.mapGlow.renderer.enabled = false;
		else
			this.mapGlow.renderer.enabled = true;
		
		this.mapGlow.renderer.material.color = color;
	}
	
	/// <summary>
	/// Scans units in list order, keeping the leading faction, its best superiority and a state
	/// that becomes tileState: 0 with no units, 1 controlled, 2 contested. Same-faction units raise
	/// the bar, weaker rivals are ignored, an equal rival clears the owner and contests, and a
	/// stronger one takes over. Example: A (faction 0, level 2), B (faction 1, level 2), C (faction
	/// 1, level 3) gives owner 0, then contested, then owner 1 at level 3.
	/// </summary>
	private void CalculateOwnership()
	{
		int newOwner = -1;
		int topSuperiority = 0;
		int mostPowerfulUnits = 0;
		CardObjects surpassingUnit;
		
		for(int i = 0; i< this.unitsInfluencing.Count;i++)
		{
			surpassingUnit = (CardObjects)this.unitsInfluencing[i];
			
			if(newOwner == -1 && mostPowerfulUnits == 0)
			{
				// first one - assign and go on
				newOwner = surpassingUnit.GetFaction();
				topSuperiority = surpassingUnit.GetTerritorySuperiority();
				mostPowerfulUnits++;
				continue;	
			}
			 
			if(newOwner == surpassingUnit.GetFaction())
			{
				topSuperiority = Mathf.Max(topSuperiority, surpassingUnit.GetTerritorySuperiority());	// Another unit of the same owner only raises the level to beat
				continue;
			}
			
			if(topSuperiority > surpassingUnit.GetTerritorySuperiority())
				continue; // if the unit that's checked right now is supposedly weaker, then continue, doesn't do anything			
			
			if(topSuperiority == surpassingUnit.GetTerritorySuperiority())	// if the two unit has equal superiorities, then disputed
			{
				// state should become disputed
				newOwner = -1;
				mostPowerfulUnits = 2;
				continue;	
			}
			
			// Else, the unit that's checked has more superiority than the previous ones, so we assign a new owner
			newOwner = surpassingUnit.GetFaction();
			topSuperiority = surpassingUnit.GetTerritorySuperiority();
			mostPowerfulUnits = 1;
		}
		
		if(this.tileOwner != newOwner)
		{
			if(this.tileOwner!=-1) PlayerManager.getPlayer(this.tileOwner).RemoveInfluence(tileIndex);
			if(newOwner!=-1) PlayerManager.getPlayer(newOwner).AddInfluence(tileIndex);
		}
			
		this.tileOwner = newOwner;
		this.tileState = mostPowerfulUnits;
		this.tileSuperiorLevel = topSuperiority;
		
		this.CalculateOwnerColor();
	}

	public void vanishTile() {
		// Re-fetches the components if any cached one is null. Disabling the collider also stops
		// TouchInput's raycasts from hitting the tile.
		if(this.meshRenderer == null || this.listener == null || this.meshCollider == null) {
			this.meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
			this.listener = this.gameObject.GetComponent<TouchListener>();
			this.meshCollider = this.gameObject.GetComponent<MeshCollider>();			
		}
		this.meshCollider.enabled = false;
		this.meshRenderer.enabled = false;
		this.listener.enabled = false;
	}

	public void rotate(int times) {
		// Each step turns 60 degrees about y, so times 2 adds 120 degrees to the current yaw.
		int degree = times * 60;
		Quaternion rotation = new Quaternion();
		Vector3 euler = new Vector3(this.gameObject.transform.rotation.eulerAngles.x, this.gameObject.transform.rotation.eulerAngles.y + degree, this.gameObject.transform.rotation.eulerAngles.z);
		rotation.eulerAngles = euler;
		this.gameObject.transform.rotation = rotation;
	}
	
	public void changePrvIndicator(int prvPoint)
	{
		prvIndicator.GetComponent<TextMesh>().text=prvPoint.ToString();
	}
	
	/// <summary>
	/// Each call moves the tile's material color 5% toward black, or toward white after reaching
	/// black, turning back once it equals the target; from white, one call gives 0.95 gray.
	/// </summary>
	public void flashing()
	{
		if(!tileFlashedToBlack)
			lerpedColor				= Color.Lerp(this.gameObject.renderer.material.color,Color.black,0.05f);
		else
			lerpedColor				= Color.Lerp(this.gameObject.renderer.material.color,Color.white,0.05f);
		
		this.gameObject.renderer.material.color				= lerpedColor;
		
		if(this.gameObject.renderer.material.color == Color.black)
		{
			tileFlashedToBlack			= true;
		}
		else if(this.gameObject.renderer.material.color == Color.white)
		{
			tileFlashedToBlack			= false;
		}
				
	}
}

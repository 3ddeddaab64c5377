/*
 * Static drag cursor that carries one of player1's hand cards. attachToCursor checks that the hand
 * allows a summon, then builds a GUITexture object showing the card's bullet image. Each frame,
 * Update moves that image with the mouse or first touch, casts a ray onto the tile layer and
 * highlights hexes within the card's territory range. clearCursor destroys the object and resets
 * the shared static state, so only one card can be attached at a time.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {
	
	private static GameObject cursorObject;
	private static GUITexture cardImage;
	/// <summary>
	/// Only x and y change per frame; attachToCursor sets the width and height.
	/// </summary>
	private static Rect cardSize = new Rect(0,0,50,65);
	
	private static Enum.handIndexes attachedCardIndex;
	private static int cardId;
	private static Card cardAttached;
	private static int cardTerritoryRange;
	
	private static Ray ray;
	private static RaycastHit hit;
	
	
	// Use this for initialization
	public void Awake () {
		attachedCardIndex = Enum.handIndexes.cardNull;
	}
	
	public void Update() {
		if(cursorObject != null) {
			if(GameplayController.useTouch) {
				// The image sits 20 pixels right of and 65 below the pointer: a touch at (100,300)
				// places it at (120,235).
				cardSize.x = TouchInput.touch1.pos.x + 20f;
				cardSize.y = TouchInput.touch1.pos.y - 65f;
				// After the touch ends, the image stays where it was last drawn.
				if(TouchInput.touch1.phase != TouchPhase.Ended) cardImage.pixelInset = cardSize;
			}
			else {
				cardSize.x = Input.mousePosition.x + 20f; 
				cardSize.y = Input.mousePosition.y - 65f; 
				cardImage.pixelInset = cardSize;
			}
		}
		
		if(cursorObject != null) {
			if(GameplayController.useTouch) {
				ray = Camera.main.ScreenPointToRay(TouchInput.touch1.pos);
			} else {
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
		}

		// The raycast runs every frame, but hexes are highlighted only while a card is attached.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, GlobalDefinition.tileLayer) && cursorObject != null) {
			HexHighlighter.highlightHexArea(hit.transform.gameObject, cardTerritoryRange, (int)Enum.player.player1);
		}
	}
	
	/// <summary>
	/// Returns true only when the hand allows summoning this index and no card is already attached.
	/// </summary>
	public static bool attachToCursor(Enum.handIndexes cardIndex) {
		if(PlayerManager.getPlayer((int)Enum.player.player1).getHand().getCanSummon(cardIndex)) {
			if(cardAttached == null) {
				attachedCardIndex = cardIndex;
				
				// With zero x/y scale, pixelInset alone sets the on-screen size.
				Vector3 scale = new Vector3(0f,0f,1f);
				cursorObject = new GameObject("Cursor Object");
				cursorObject.transform.localScale = scale;
				cursorObject.AddComponent<GUITexture>();
				cursorObject.AddComponent<TouchListener>();
				cursorObject.GetComponent<TouchListener>().updateTouchInfo(TouchInput.touch1);
				
				cardImage = cursorObject.guiTexture;
				
				// The size is the bullet size scaled per axis by the screen ratio.
				cardSize = new Rect(0,0, CommonLib.CardBulletSize.x*CommonLib.GameScreenRatio.x,CommonLib.CardBulletSize.y*CommonLib.GameScreenRatio.y);
				cardImage.pixelInset = cardSize;
				
				//variable sync with main code
				cardAttached = PlayerManager.getPlayer((int)Enum.player.player1).getHand().getCard(cardIndex);
				cardId = cardAttached.getCardCode();
				cardTerritoryRange = cardAttached.getTerritoryRange();
				
				//set texture
				cardImage.texture = cardAttached.cardBulletTexture;
			}
			else {
				return false;
			}
		}
		else {
			return false;
		}
		return true;
	}
	
	public static void clearCursor() {
		// The guard makes repeated clears harmless.
		if( cursorObject != null ) {
			attachedCardIndex = Enum.handIndexes.cardNull;
			Destroy(cursorObject);
			cursorObject = null;
			cardAttached = null;
			cardTerritoryRange = 0;
			cardImage = null;
			
			HexHighlighter.clearTileHighlighter();
		}
	}
	
	public static int GetCardTerritoryRange() {
		return cardTerritoryRange;
	}
	
	public static Enum.handIndexes GetCurrentHandCardIndex() {
		return attachedCardIndex;
	}
	
	public static bool isCursorAttached () {
		// Attachment is judged by the stored hand index, not by the cursor object.
		return (attachedCardIndex != Enum.handIndexes.cardNull);
	}
}

/*
 * Turns each release of the left mouse button into a game action. On release it ends camera
 * dragging, then hit-tests the UI camera's GUILayer. When no GUI element is under the pointer, it
 * raycasts from the main camera and, if a Tile is hit while a card is on the cursor in the
 * gameplay scene, tries to place that card for player 1. When a GUI element is hit, it picks a
 * handler by the object's name or tag, then plays that element's AudioSoundEffect unless a branch
 * cleared it.
 */
using UnityEngine;
public class InputManager : MonoBehaviour{
	private Vector3 mousePos;
	private Camera cam;
	private Ray ray;
	private RaycastHit hit;
	private GUILayer cameraGUILayer;
	private GUITexture GUIHitResult;
	public static bool cameraTakingControl;


	/// <summary>
	/// Must be assigned before Awake runs: its GUILayer is looked up there, and every GUI hit test
	/// goes through it.
	/// </summary>
	public Camera m_uiCamera;

	public void Awake(){
		cam = Camera.main;
		cameraGUILayer=m_uiCamera.GetComponent( "GUILayer") as GUILayer;
		GameplayController.useTouch=false;
		cameraTakingControl = false;
	}

	public void Update(){
		// Only the frame the button comes up triggers anything, so pressing and dragging do
		// nothing here.
		if(Input.GetMouseButtonUp(0)){
			// Camera control ends on every release, whatever is clicked, so a drag that finishes
			// over a button both stops the camera and presses the button.
			cameraTakingControl = false;
			CameraController.deactivateCameraControl();
			CameraController.updateLastMousePos(Input.mousePosition);
			GUIHitResult= null;
			mousePos=Input.mousePosition;
			GUIHitResult=getGUIHitObject();
			// GUI has priority: a texture under the pointer blocks the world raycast, so a button
			// over a tile never places a card.
			if(GUIHitResult==null){//if the mouse hit is not a gui element
				ray=cam.ScreenPointToRay(mousePos);
				if(Physics.Raycast(ray,out hit)){
					// All three must hold: the hit object is tagged Tile, a card is attached to
					// the cursor, and the loaded scene is the gameplay one. Otherwise the click
					// does nothing and plays no sound.
					if(hit.transform.gameObject.tag=="Tile"&&Cursor.isCursorAttached()&&Application.loadedLevel == (int)Enum.scene.gamePlay){
						if(GameFlow.placeCardOnMap(PlayerManager.getPlayer((int)Enum.player.player1),hit.transform.gameObject.GetComponent<Tile>().tileIndex,Cursor.GetCurrentHandCardIndex())){
							CommonLib.PlayPlaceCardSound();
						}else
						{
							CommonLib.PlayErrorSound();
						}
					}
				}
				
			}else{//if the mouse hit is a gui element


				// Defaults to the hit element's own sound; the card slot branch swaps in the
				// parent's, and failing branches set it to null so the error sound is not followed
				// by a click.
				AudioSoundEffect theAudio = GUIHitResult.gameObject.GetComponent<AudioSoundEffect>();
				// Branches match exact object names or tags, so renaming a GUI object in the scene
				// quietly cuts it off from its action; the first match wins.
				if(GUIHitResult.gameObject.name == "DrawCardButton"){
					GameObject.Find("PlayerHQ").SendMessage( "tappedAndSpawnCard");
				}else if(GUIHitResult.gameObject.tag=="Card"){
					Card hitCard = GUIHitResult.gameObject.GetComponent<Card>();
					switch(hitCard.getCardState()){
						case Enum.cardState.unlocked://selecting card
							if(!Cursor.isCursorAttached()){
								if (PlayerManager.currentPlayer.getHand().prepareToSummonCard(hitCard.getHandIndex())){//Player can select card
								    CardDeckUi.setCardSlotImage(hitCard.getSlotIndex(),hitCard.cardTexture);
								    CommonLib.PlaySelectCardSound();
								}else{
									CommonLib.PlayErrorSound();
								}
							}
					    break;
						case Enum.cardState.readyToUnlock://Unlocking card
						    if(PlayerManager.currentPlayer.getHand().upgradeCard(hitCard.getHandIndex())){//player can unlock card
							     CommonLib.PlayUpgradeCardSound();
							}else{
								CommonLib.PlayErrorSound();
							}
						break;
					case Enum.cardState.locked:
					default:
						CommonLib.PlayErrorSound();
						break;
					}
				}else if(GUIHitResult.gameObject.tag=="cardSlot"){//selecting slot
					CardDeckUi.cancelSelection();
					// The slot index comes from the CardSlot on the hit object's parent, so slot
					// textures must be children of a CardSlot object.
					CardDeckUi.setCardSlotOpen(GUIHitResult.gameObject.transform.parent.GetComponent<CardSlot>().slotIndex);
					theAudio = GUIHitResult.transform.parent.gameObject.GetComponent<AudioSoundEffect>();
				}else if(GUIHitResult.gameObject.name=="PauseGameButton"){
					PopUpManager.showPopUp((int)Enum.PopType.POP_OPTION);
					GameFlow.pauseGame();
				}else if(GUIHitResult.gameObject.name=="OptionBackButton"){
					PopUpManager.closePopUp((int)Enum.PopType.POP_OPTION);
					GameFlow.resumeGame();
				}else if(GUIHitResult.gameObject.name=="OptionMainMenuButton"){
					PopUpManager.closePopUp((int)Enum.PopType.POP_OPTION);
					// The cast expects showPopUp to return a ConfirmationPopUp for this type; the
					// ConfirmationBtnOk and ConfirmationBtnCancel branches below close it.
					ConfirmationPopUp temp = (ConfirmationPopUp)PopUpManager.showPopUp((int)Enum.PopType.POP_CONFIRMATION);
					temp.setText("Are you sure you wish to quit?");
				}else if(GUIHitResult.gameObject.name=="EndGameMainMenuButton"){
					CommonLib.prepareLoadScene((int)Enum.scene.menu);
				}else if(GUIHitResult.gameObject.name=="EndGameRetryButton"){
					// A mission id of -1 sends both Retry and Next to map selection; any other id
					// sends them to mission selection.
					if(GameFlow.CurrentMissionId!=-1)
						CommonLib.prepareLoadScene((int)Enum.scene.missionSelection);
					else
						CommonLib.prepareLoadScene((int)Enum.scene.mapSelect);
				}else if(GUIHitResult.gameObject.name=="EndGameNextButton"){
					if(GameFlow.CurrentMissionId!=-1)
						CommonLib.prepareLoadScene((int)Enum.scene.missionSelection);
					else
						CommonLib.prepareLoadScene((int)Enum.scene.mapSelect);
				}else if(GUIHitResult.gameObject.name=="MissionObjectivesButton"){
					MissionObjectivesUI.ToggleDisplay();
				}else if(GUIHitResult.gameObject.name=="BtnAbout"){
					Debug.Log("About Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.howToPlay);
				}else if(GUIHitResult.gameObject.name=="BtnCampaign"){
					Debug.Log("Campaign Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.missionSelection);
				}else if(GUIHitResult.gameObject.name=="BtnAction2"){
					Debug.Log("Action2 Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.mapSelect);
				
				/*Mission Selection*/
				}else if(GUIHitResult.gameObject.name=="mSelectionBtnNext"){
					Debug.Log("mSelectionBtnNext Button Pressed!");
					MissionSelectionCore.nextMission();
				}else if(GUIHitResult.gameObject.name=="mSelectionBtnPrev"){
					Debug.Log("mSelectionBtnPrev Button Pressed!");
					MissionSelectionCore.prevMission();
				}else if(GUIHitResult.gameObject.name=="mSelectionBtnStart"){
					Debug.Log("mSelectionBtnStart Button Pressed!");
					// On refusal the error sound plays and theAudio is cleared so the button sound
					// is skipped; QPlayBtnStart and the deck builder Start and Select buttons
					// follow the same pattern.
					if(!MissionSelectionCore.startGame()){
						CommonLib.PlayErrorSound();
						theAudio = null;
					}
				}else if(GUIHitResult.gameObject.name=="mSelectionBtnBack"){
					Debug.Log("mSelectionBtnBack Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.menu);
				
				/*QPlay Selection*/
				}else if(GUIHitResult.gameObject.name=="QPlayBtnNext"){
					Debug.Log("QPlayBtnNext Button Pressed!");
					MapSelectionCore.nextMap();
				}else if(GUIHitResult.gameObject.name=="QPlayBtnPrev"){
					Debug.Log("QPlayBtnPrev Button Pressed!");
					MapSelectionCore.prevMap();
				}else if(GUIHitResult.gameObject.name=="QPlayBtnStart"){
					Debug.Log("QPlayBtnStart Button Pressed!");
					if(!MapSelectionCore.GotoDeckBuilder()){
						CommonLib.PlayErrorSound();
						theAudio = null;
					}
				}else if(GUIHitResult.gameObject.name=="QPlayBtnBack"){
					Debug.Log("QPlayBtnBack Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.menu);
				
				/*Confirmation PopUp*/
				}else if(GUIHitResult.gameObject.name=="ConfirmationBtnOk"){
					Debug.Log("ConfirmationBtnOk Button Pressed!");
					PopUpManager.closePopUp((int)Enum.PopType.POP_CONFIRMATION);
					CommonLib.prepareLoadScene((int)Enum.scene.menu);
				}else if(GUIHitResult.gameObject.name=="ConfirmationBtnCancel"){
					Debug.Log("ConfirmationBtnCancel Button Pressed!");
					PopUpManager.closePopUp((int)Enum.PopType.POP_CONFIRMATION);
					PopUpManager.showPopUp((int)Enum.PopType.POP_OPTION);
				
				/*Option PopUp*/
				}else if(GUIHitResult.gameObject.name=="OptionBGMToggleButton"){
					Debug.Log("OptionBGMToggleButton Button Pressed!");
					((OptionMenu)PopUpManager.getPop((int)Enum.PopType.POP_OPTION)).toggleBGMButton();
				}else if(GUIHitResult.gameObject.name=="OptionSoundToggleButton"){
					Debug.Log("OptionSoundToggleButton Button Pressed!");
					((OptionMenu)PopUpManager.getPop((int)Enum.PopType.POP_OPTION)).toggleSoundButton();
				}

				/*Dialog*/
				else if(GUIHitResult.gameObject.name == "DialogBox" ||
						GUIHitResult.gameObject.name=="DialogBackground"){
					DialogController.StatShowNext();
				}

				/*Card Selection*/
				else if(GUIHitResult.gameObject.name=="CardDeckCancel"){
					CardDeckUi.cancelSelection();
				}

				/*DeckBuilder*/
				else if(GUIHitResult.gameObject.name=="DbuilderBtnPrev"){
					Debug.Log("DbuilderBtnPrev Button Pressed!");
					DeckBuilderCore.GoToPrevCard();
				}else if(GUIHitResult.gameObject.name=="DbuilderBtnNext"){
					Debug.Log("DbuilderBtnNext Button Pressed!");
					DeckBuilderCore.GoToNextCard();
				}else if(GUIHitResult.gameObject.name=="DbuilderBtnBack"){
					Debug.Log("DbuilderBtnBack Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.mapSelect);
				}else if(GUIHitResult.gameObject.name=="DbuilderBtnStart"){
					Debug.Log("DbuilderBtnStart Button Pressed!");
					if(!DeckBuilderCore.StartTheGame()){
						CommonLib.PlayErrorSound();
						theAudio = null;
					}
				}else if(GUIHitResult.gameObject.name=="DbuilderBtnSelect"){
					Debug.Log("DbuilderBtnSelect Button Pressed!");
					if(!DeckBuilderCore.SelectCurrentCard()){
						CommonLib.PlayErrorSound();
						theAudio = null;
					}
				}
				else if(GUIHitResult.gameObject.tag=="CardSelection"){
					Debug.Log("CardSelection Button Pressed!");
					Card TheCard = GUIHitResult.gameObject.GetComponent<Card>();
					if(TheCard!=null){
						DeckBuilderCore.RemoveSelectedCard(TheCard.getSlotIndex());
						CommonLib.PlaySelectCardSound();
					}else{
						CommonLib.PlayErrorSound();
					}
				
				/*HowToPlay*/
				}else if(GUIHitResult.gameObject.name=="HowToBtnBack"){
					Debug.Log("HowToBtnBack Button Pressed!");
					CommonLib.prepareLoadScene((int)Enum.scene.menu);
				}else if(GUIHitResult.gameObject.name=="HowToBtnNext"){
					Debug.Log("HowToBtnNext Button Pressed!");
					HowToPlay.nextPage();
				}else if(GUIHitResult.gameObject.name=="HowToBtnPrev"){
					Debug.Log("HowToBtnPrev Button Pressed!");
					HowToPlay.prevPage();
				}


				/*To play any button pressed sounds*/
				if(theAudio!=null){
					theAudio.PlayTheSound();
				}
			}
		}
	}
	/// <summary>
	/// Asks the UI camera's GUILayer which element is under mousePos, so Update must set mousePos
	/// first. A GUIText label is mapped to its parent's GUITexture, so clicking a button's text
	/// counts as clicking the button.
	/// </summary>
	private GUITexture getGUIHitObject(){
		GUIElement returnOutput;
		GUITexture returnTexture=null;

		returnOutput= cameraGUILayer.HitTest(mousePos);
		if(returnOutput !=null){
			if(returnOutput.GetType() == typeof(GUITexture)){
				returnTexture = (GUITexture)returnOutput;
			}else if(returnOutput.GetType() == typeof(GUIText)){
				returnTexture= ((GUIText)returnOutput).transform.parent.guiTexture;
			}
		}

		// EvoBar is reported as no GUI hit, so clicks on it fall through to the world raycast.
		if(returnTexture != null && returnTexture.gameObject.name == "EvoBar"){
			return null;
		}

		return returnTexture;
	}

	/// <summary>
	/// A texture named Cost is swapped for its parent's texture first, then the hand index of that
	/// object's Card component is returned.
	/// </summary>
	Enum.handIndexes getCardIndex(GUITexture cardTexture){
		if( cardTexture.name=="Cost"){
			cardTexture=cardTexture.transform.parent.guiTexture;
		}

		return (cardTexture.gameObject.GetComponent("Card") as Card).getHandIndex();
	}

}

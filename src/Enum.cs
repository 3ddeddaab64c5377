using UnityEngine;

public class Enum : MonoBehaviour {

	//ENUMS AND OTHER GLOBAL TYPESs
	//===============================================================================================
	public enum card {
		HQ,
		soldier,
		jester,
		berserker,
		leader,
		tanker,
		sniper,
		healer
	};
	
	public enum cardState {
		unlocked,
		locked,
		readyToUnlock,
		cantBeUnlocked
	};
	
	/// <summary>
	/// cardLegendary is 0; cardNull marks that no card is held.
	/// </summary>
	public enum handIndexes {
		cardLegendary,
		card00, 
		card01, 
		card02, 
		card10, 
		card11, 
		card12, 
		card20, 
		card21, 
		card22, 
		card30, 
		card31, 
		card32, 
		card40, 
		card41, 
		card42,
		cardNull
	};
	
	public enum objectType {	//this have to agree with SF_book.xls "objectType" section
		OBJECT_UNDEFINED,
		OBJECT_HQ,
		
		OBJECT_LOREHUB,
		OBJECT_RELIC,
		OBJECT_LEGEND,
		
		OBJECT_RuC,
		OBJECT_RuD,
		OBJECT_RuS,
		OBJECT_RuI,
		
		OBJECT_HaC,
		OBJECT_HaD,
		OBJECT_HaS,
		OBJECT_HaI,
		
		OBJECT_TuC,
		OBJECT_TuD,
		OBJECT_TuS,
		OBJECT_TuI,
		
		OBJECT_TeC,
		OBJECT_TeD,
		OBJECT_TeS,
		OBJECT_TeI
	};
	
	/// <summary>
	/// Cast to int for PlayerManager: AI1..AI8 are 0 to 7, player1..player8 are 8 to 15.
	/// </summary>
	public enum player {
		AI1,					//start from 0, AI code is "1"
		AI2,
		AI3,
		AI4,
		AI5,
		AI6,
		AI7,
		AI8,
		
		player1,				//start from 8, player code is "9"
		player2,
		player3,
		player4,
		player5,
		player6,
		player7,
		player8
	};
	
	public enum playerType {
		nonPlayer,
		player,
	};
	
	public enum tileState {
		neutral,
		owned,
		contested
	};
	
	public enum GameProgress {
		PREPARE_MAP,
		PREPARE_PLAYER,
		READY,
		RUNNING,
		PAUSE,
		ENDGAME
	};
	
	public enum aiState {
		AI_ANALYZE_BOARD,
		AI_ANALYZING_BOARD,
		AI_DECIDE_UNIT,
		AI_DECIDING_UNIT,
		AI_PLACE_UNIT,
		AI_PLACING_UNIT,
		AI_PENDING_TIME,
		AI_END_GAME
	};
	
	/// <summary>
	/// Cast to int to load scenes, so order must match the build scene order.
	/// </summary>
	public enum scene {
		splash,					//0
		menu,					//1
		gamePlay,				//2
		deckBuilder,			//3
		missionSelection,		//4
		mapSelect,				//5
		howToPlay,				//6
		mapEditor				//7
	};
	
	public enum PopType {
		POP_OPTION,
		POP_DIALOG,
		POP_CONFIRMATION,
		POP_ENDGAME_WIN,
		POP_ENDGAME_LOSE
	};
	
	public enum EffectType {	//SEND THIS VALUE TO CONTROLLER TO INITIATE AN EFFECT
		ATTACK_PROJECTILE,			//Projectile Attack ---- play 'onAttack' effect and ignore gotoPosition() effect
		ATTACK_TELEPORT,			//Teleport Attack -------- play 'onAttack' effect + gotoPosition() effect	

		AURA,
		ONE_TILE, 					//Single Tile Effect --- play 'onAttack' effect on the target position
		ONE_TILE_EXPAND_AURA,
		ONE_TILE_STAY_EFFECT,
		ONE_TILE_STAY_EFFECT_GROW,

		ATTACK_LINE,
		ATTACK_LINE_STAY,
	};
	
	
	public enum EffectProgress {
		EFFECT_NONE,
		EFFECT_PRE,
		EFFECT_MIDDLE,
		EFFECT_POST,
		EFFECT_FINISH,
		EFFECT_PAUSE
	};	
}

/*
 * Holds global static values. LevelControl is the PlayerPrefs key that GameFlow reads and writes
 * for level progress.
 */
using UnityEngine;


public class GlobalDefinition {

	//Tile Layer
	public static int maxHandSize = 5;
    public static int tileLayer = 256;
    public static int[] evoTier = new int[] {30,80,100};
    public static int maxTotalScore = 9999999;

    public static string BGMControl = "BGMOnOff";
    public static string SoundControl = "SoundOnOff";
    public static string LevelControl = "Level";
}

/*
 * Draws an immediate-mode start menu on every OnGUI call. It shows an empty label, a Play button
 * that loads the gameplay scene, and a Quit button except on web player platforms. A Loading label
 * appears once Play has been pressed.
 */
using UnityEngine;

public class StartGameGUI : MonoBehaviour {
    public GUISkin gSkin;
    private bool isLoading = false;

	private void Awake() {
		Debug.Log("StartGameUI is loaded");
	}

    void OnGUI() {
        if(gSkin) {
            GUI.skin = gSkin;
        } else {
            Debug.Log("StartMenuGUI: GUI Skin object missing!");
        }

        GUI.Label(new Rect((Screen.width - (Screen.height * 2f)) * 0.75f, 0, Screen.height * 2f, Screen.height), string.Empty);
        if(GUI.Button(new Rect(Screen.width - 200f, 120, 140, 70), "Play")) {
            // isLoading stays set across OnGUI calls, so the Loading label is drawn on each later
            // call.
            isLoading = true;
            Application.LoadLevel((int)Enum.scene.gamePlay);
        }

        // Quit is not drawn on OS X or Windows web player platforms.
        bool isWebPlayer = Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer;
        if(!isWebPlayer && GUI.Button(new Rect(Screen.width - 200, 200, 140, 70), "Quit")) {
            Application.Quit();
        }

        if(isLoading) {
            GUI.Label(new Rect(Screen.width - 170, 280, 400, 70), "Loading...", "LabelStyle");
        }
    }

	void Start () {
    }

	// Update is called once per frame
	void Update () {
        
    }
}

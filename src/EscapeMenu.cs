using UnityEngine;

public class EscapeMenu : MonoBehaviour {

	private bool showEscapeMenu;

	private float timeScale;

	public GUISkin skin;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!showEscapeMenu) {
				this.showEscapeMenu = true;
				// The current time scale is saved so Resume can restore it. Escape does nothing
				// while the menu is open.
				this.timeScale = Time.timeScale;
				// A time scale of zero freezes physics and Time.time, but OnGUI keeps running.
				Time.timeScale = 0;
			}
		}

	}

	private void OnGUI() {
		if (this.showEscapeMenu) {
			GUI.skin = skin;
			
			// *** WINDOW ***
			int width = Screen.width /5;
			// The window is a fifth of the screen wide and 60% of it tall, centred.
			int height = (int) (Screen.height * 0.6);
			int x = (Screen.width - width)/2;
			int y = (Screen.height - height)/2;
			
			// This obj id for new window - needed to identify windows
			int windowID = 0;
			
			// Begin 
			GUILayout.Window(windowID, new Rect(x, y, width, height), 
			                 layoutEscapeMenu, "Paused");
		}
	}

	void layoutEscapeMenu(int menuID) {
		if (GUILayout.Button ("Main Menu")) {
			// Restored before loading because Time.timeScale carries over into the next scene.
			Time.timeScale = this.timeScale;
			// need to ignore the player being dead
			GameObject.Find("Player").GetComponent<EndGameOnDestroy>().ignoreDestroy = true;
			Application.LoadLevel("MenuScene");
		}

		if (GUILayout.Button ("Exit")) {
			Application.Quit();
		}

		if (GUILayout.Button ("Resume")) {
			this.showEscapeMenu = false;
			Time.timeScale = this.timeScale;
		}
	}
}

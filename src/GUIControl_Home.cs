/*
 * Draws the title menu when ScreenNo is 1 and a quit confirmation when it is 0, switching to the
 * quit screen when Escape is pressed on Android. Start loops the background music on the attached
 * AudioSource.
 */
using UnityEngine;

public class GUIControl_Home : MonoBehaviour {
	public Texture2D gameTitle;
	public GUIStyle playBtn;
	public GUIStyle moreGamesBtn;
	public GUIStyle textStyle;
	public Texture mainBg;
	public Texture gameLogo;
	public static bool enableLoadingText;
	public GUISkin Customskin;
	public Texture loading;
	public AudioClip bg;
	public int ScreenNo=1;
	public Texture bgset,quitText;

	void Start(){
		enableLoadingText = false;
		PluginManager.InitializeLeadBoldAdForUnity("YOUR_AD_APP_ID");
		audio.clip=this.bg;
		audio.loop=true;
		audio.Play ();
	}

	void OnGUI () {
		GUIControl.AutoResize(800,1280);

		if(ScreenNo==1){
		GUI.DrawTexture (new Rect (0, 0, 800, 1280), mainBg);
		GUI.Label(new Rect(800/2-128,96, 256, 128), gameTitle);

		// After Play is pressed, enableLoadingText hides the buttons and shows the loading image
		// until the Game scene finishes loading.
		if (enableLoadingText == false) {
			if (GUI.Button(new Rect (220, 670, 326, 329), "", playBtn)) 
				{
					Application.LoadLevel("Game");
					enableLoadingText = true;
				}
		
			//ADIcon
			if(GUI.Button(new Rect(0,0,256,256),"",Customskin.customStyles[0]))
				PluginManager.InitializeLeadBoldAdForUnity("YOUR_POPUP_AD_ID");

		}

		if (enableLoadingText == true)
			GUI.DrawTexture (new Rect(250, 810, 346, 70),loading);
		}


		if(Application.platform==RuntimePlatform.Android)
		if(Input.GetKeyDown(KeyCode.Escape))
			ScreenNo=0;


		if(ScreenNo==0){
			GUI.DrawTexture (new Rect (0, 0, 800, 1280), bgset);						
			GUI.DrawTexture (new Rect(60,300,673,266),quitText);
			// Custom styles 1 and 2 are the confirm and cancel buttons, and cancel returns to the
			// menu.
			if(GUI.Button(new Rect(170,700,194,106),"",Customskin.customStyles[1]))
				Application.Quit();
			if(GUI.Button(new Rect(450,700,145,96),"",Customskin.customStyles[2]))
				ScreenNo=1;
		}

	}
}

/*
 * Runs one timed round. Start resets the shared round flags and starts the blink loop, Update
 * counts the timer down and decides win or fail, and OnGUI draws the HUD and end screens from the
 * shared state. A win needs every target destroyed while time remains, and a fail happens when
 * time reaches zero first. Each outcome is taken once, since both branches clear
 * DataCenter.enableSpawnOnce.
 */
using UnityEngine;
using System.Collections;

public class GUIControl : MonoBehaviour {
	public Texture2D clockIcon;
	public Texture2D hpIcon;
	public Texture2D levelCompleteTitle;
	public Texture2D levelFailTitle;
	public Texture2D levelFailTitle2;
	public Texture2D playerTitle1;
	public Texture2D playerTitle2;
	public Texture2D playerTitle3;
	public GUIStyle contactIcon;
	public GUIStyle replayBtn;
	public GUIStyle homeBtn;
	public GUIStyle moreGamesBtn;
	public GUIStyle textStyle;
	public GUIStyle testStyle;
	public GUIStyle textBlueStyle;
	public Texture2D blackpati;

	private int roundUpSeconds;
	private int textSeconds;
	private int textMinutes;
	private string timerText;
	
	private float timer;
	private float initialTimer;

	private string hpText;
	private string levelText;

	private float hitSpeedTemp;
	private float hitSpeed;
	public Font myfont;
	public GUISkin mystyle;

	bool win;
	bool lose;

	void Start () {
		// DataCenter fields are static and survive scene reloads, so a replay starts from these
		// reset values.
		DataCenter.enableCounting = true;
		initialTimer = DataCenter.updateTimer;
		timer = DataCenter.updateTimer;
		DataCenter.score = 0;
		DataCenter.enableBreak = true;
		DataCenter.enableSpawnOnce = true;
		DataCenter.enableSpawnOnceB = true;
		DataCenter.levelComplete = false;
		DataCenter.levelFail = false;
		DataCenter.allDestroyed = false;
		GUIControl_Home.enableLoadingText = false;
		StartCoroutine(Blinking());

		win=false;
		lose=false;

	}

	void Update () {
		if(DataCenter.enableCounting == true)
			timer-=Time.deltaTime;

		if(DataCenter.allDestroyed == true && timer > 0 && DataCenter.enableSpawnOnce == true)
		{
			DataCenter.enableCounting = false;
			DataCenter.enableSpawnOnce = false;
			DataCenter.levelComplete = true;
			// Divides hits by elapsed seconds: 10 hits with the timer at 8 of 10 gives 10 / 2 = 5
			// hits per second.
			hitSpeedTemp = DataCenter.hitCounter/(DataCenter.updateTimer-timer);
			// Rounds to two decimals: 5.4321 becomes 543.21, then 543, then 5.43.
			hitSpeed = Mathf.Round(hitSpeedTemp*100)/100F;
			// roundUpSeconds comes from the last OnGUI pass. With 7.2 seconds left it is 8, giving
			// 8 * 10000 = 80000 with the default multiplier.
			DataCenter.timeBonus = roundUpSeconds * DataCenter.bonusMultiplier;
			DataCenter.score = DataCenter.score + DataCenter.levelBonus + DataCenter.timeBonus;
		}

		if(DataCenter.allDestroyed == false && timer <= 0 && DataCenter.enableSpawnOnce == true)
		{
			// Clamps the negative overshoot from the last frame so the display shows 0, and taps
			// stop breaking targets.
			timer = 0;
			DataCenter.enableBreak = false;
			DataCenter.enableCounting = false;
			DataCenter.enableSpawnOnce = false;
			DataCenter.levelFail = true;
		}
     }

     /// <summary>
     /// Scales all following GUI calls so layouts written for a screenWidth by screenHeight design
     /// space fill the real screen. For example, 800 by 1280 on a 1080 by 1920 screen scales by
     /// 1.35 and 1.5.
     /// </summary>
     public static void AutoResize(int screenWidth, int screenHeight){
      Vector2 resizedSize = new Vector2(Screen.width/(float)screenWidth, Screen.height/(float)screenHeight);
         GUI.matrix = Matrix4x4.TRS ( Vector3.zero, Quaternion.identity, new Vector3 (resizedSize.x, resizedSize.y, 1)); 
      }

	void OnGUI () {
		AutoResize(800,1280);

		GUIStyle guiStyle2 = new GUIStyle("Label");
		guiStyle2.fontSize = 90;
		guiStyle2.normal.textColor = Color.black;
		guiStyle2.alignment = TextAnchor.UpperCenter;
		guiStyle2.font = myfont;
		GUI.DrawTexture(new Rect(0, 0, 800, 70), blackpati);
		GUI.Label(new Rect(10,-15, 100, 100), clockIcon);
		GUI.Label(new Rect(700,-15, 100, 100), hpIcon);

		// Replay and home shortcuts show only while the round is still running.
		if(DataCenter.levelComplete == false && DataCenter.levelFail == false)
		{

			// replay button

			if (GUI.Button (new Rect (630,230,180,180), "",replayBtn)){
				Application.LoadLevel("Game");
			}

			// Home button

			if (GUI.Button (new Rect (630,80,180,180), "",homeBtn)){
				Application.LoadLevel("Home");

			}

		}
		
		timerText = Mathf.CeilToInt(timer).ToString();
		roundUpSeconds = Mathf.CeilToInt(timer); 
		textSeconds = roundUpSeconds%60;
		textMinutes = roundUpSeconds/60; 

		GUI.Label (new Rect(90, 5, 64, 64),string.Format("{0}", timerText), textStyle);	

		hpText = DataCenter.updateHP.ToString();
		// Values of 99 or less get three leading spaces, so shorter numbers sit further right in
		// the same box.
		if(DataCenter.updateHP > 99)
			GUI.Label (new Rect(600, 5, 100, 64),string.Format("{0}", hpText), textStyle);	

		else
			GUI.Label (new Rect(600, 5, 100, 64),string.Format("{0}", "   " + hpText), textStyle);	
			
		GUI.Label (new Rect(175, 5, 400, 64),string.Format("{0}", DataCenter.score), textStyle);

		levelText = DataCenter.updateLevel.ToString();
			
		if(DataCenter.levelComplete == true)
		{
			// The win flag makes this call happen once per round, even though OnGUI can run
			// several times per frame.
			if(win==false){
				win=true;
				PluginManager.InitializeLeadBoldAdForUnity("YOUR_AD_APP_ID");
			}
			GUI.Label(new Rect(150, 250, 509, 120), levelCompleteTitle);
			GUI.Label (new Rect(80, 410, 600, 64),string.Format("TIME BONUS: {0}", DataCenter.timeBonus), textStyle);	
			GUI.Label (new Rect(80, 500, 620, 64),string.Format("BONUS: {0}", DataCenter.levelBonus), textStyle);	

			GUI.Label (new Rect(120, 590, 620, 64),string.Format("HIT SPEED: {0} hits/sec!", hitSpeed), testStyle);	

			// The three ranks split hitSpeed at 5 and 7, and each shows only during the visible
			// half of the Blinking cycle.
			if(hitSpeed <=5 && DataCenter.enableBlinking == true)
				GUI.Label(new Rect(220, 680, 384, 96), playerTitle1);
			
			if(hitSpeed > 5 && hitSpeed <=7 && DataCenter.enableBlinking == true)
				GUI.Label(new Rect(220, 680, 384, 96), playerTitle2);
			
			if(hitSpeed > 7 && DataCenter.enableBlinking == true)
				GUI.Label(new Rect(220, 680, 384, 96), playerTitle3);

			if (GUI.Button (new Rect(280,760,128,128), "",homeBtn)) {
				Application.LoadLevel("Home");
			}
			if (GUI.Button (new Rect(400,760,128,128), "",replayBtn)) {
				Application.LoadLevel("Game");
			}

		}
		
		if(DataCenter.levelFail == true)
		{
			if(lose==false){
				lose=true;
				PluginManager.InitializeLeadBoldAdForUnity("YOUR_AD_APP_ID");
			}
				GUI.Label(new Rect(200, 250, 386, 117), levelFailTitle);
				GUI.Label(new Rect(180, 410, 550, 135), levelFailTitle2);

			if (GUI.Button (new Rect(320,530,128,128), "",replayBtn)) {
				Application.LoadLevel("Game");
			}
		}
	}
     
	/// <summary>
	/// Toggles enableBlinking every blinkingInterval seconds, 0.65 by default, for as long as this
	/// component runs. The end-screen rank title reads it to flash.
	/// </summary>
	IEnumerator Blinking () {
		while (true) {
			DataCenter.enableBlinking = true;
			yield return new WaitForSeconds(DataCenter.blinkingInterval);
			DataCenter.enableBlinking = false;
			yield return new WaitForSeconds(DataCenter.blinkingInterval);
		}
	}
}

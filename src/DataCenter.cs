/*
 * Holds the game's shared state as static fields that the timer, GUI, health and tap scripts read
 * and write across frames and scenes. Static values outlive scene loads, so GUIControl.Start
 * resets the per-round flags, not this class.
 */
using UnityEngine;

public class DataCenter : MonoBehaviour {
	public static float hitIntervalTime;
	public static int score;
	public static int timeBonus;
	public static int hitSpeedBonus;
	public static int hitCounter;
	public static bool enableBlinking;
	public static bool enableGameOver;
	public static bool allDestroyed;
	public static bool levelComplete;
	public static bool levelFail;
	public static bool enableCounting;
	public static Vector3 hitFinalPt;

	public static string contactURL = "http://studio.example/contact/";
	public static string fanPageURL = "https://www.facebook.com/examplestudio";

	public static int yRotation;
	public static int damagePoint = 10;
	public static int hitScore = 1000;
	public static int bonusMultiplier = 10000;
	public static int levelBonus = 100000;
	public static float updateTimer = 10.0F;
	public static float updateHP = 100.0F;
	public static float blinkingInterval = 0.65F;

	public static bool enableBreak = true;
	public static bool enableSpawnOnce = true;
	public static bool enableSpawnOnceB = true;
	public static int updateLevel = 1;

	void Start () {
		// Integer Random.Range excludes the maximum, so this yields 0 to 359.
		yRotation = Random.Range(0, 360);
	}
}

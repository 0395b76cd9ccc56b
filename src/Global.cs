/*
 * Holds the state the game's scripts share as static members. The settings and unlocks from
 * LANGUAGE to ENDLESS_BAIT are properties that go to PlayerPrefs under their own names on every
 * read and write, so they survive a restart, and a key never set reads as 0. The plain fields
 * below them live only in memory, grouped into game time, the player's condition and stock, and
 * fishing.
 */
using UnityEngine;

/// <summary>
/// State shared by the scripts. Settings and unlocks that must outlive a start are kept in
/// PlayerPrefs under their own names; the rest is the running game's state.
/// </summary>
public static class Global {
	/// <summary>
	/// Until a language is stored this reads 0, while the Lang table numbers its languages 1 and 2.
	/// </summary>
	public static int LANGUAGE { get { return PlayerPrefs.GetInt("LANGUAGE"); } set { PlayerPrefs.SetInt("LANGUAGE", value); } }
	public static int SFX { get { return PlayerPrefs.GetInt("SFX"); } set { PlayerPrefs.SetInt("SFX", value); } }
	public static int level { get { return PlayerPrefs.GetInt("level"); } set { PlayerPrefs.SetInt("level", value); } }
	public static int diff { get { return PlayerPrefs.GetInt("diff"); } set { PlayerPrefs.SetInt("diff", value); } }
	public static int GRAF1 { get { return PlayerPrefs.GetInt("GRAF1"); } set { PlayerPrefs.SetInt("GRAF1", value); } }
	public static int NeedHelp { get { return PlayerPrefs.GetInt("NeedHelp"); } set { PlayerPrefs.SetInt("NeedHelp", value); } }
	public static int gamelenght { get { return PlayerPrefs.GetInt("gamelenght"); } set { PlayerPrefs.SetInt("gamelenght", value); } }
	public static int AllowLevel { get { return PlayerPrefs.GetInt("AllowLevel"); } set { PlayerPrefs.SetInt("AllowLevel", value); } }
	public static int SECOND_GUN { get { return PlayerPrefs.GetInt("SECOND_GUN"); } set { PlayerPrefs.SetInt("SECOND_GUN", value); } }
	public static int OPEN_LEVELS { get { return PlayerPrefs.GetInt("OPEN_LEVELS"); } set { PlayerPrefs.SetInt("OPEN_LEVELS", value); } }
	public static int ENDLESS_AMO { get { return PlayerPrefs.GetInt("ENDLESS_AMO"); } set { PlayerPrefs.SetInt("ENDLESS_AMO", value); } }
	public static int ENDLESS_BAIT { get { return PlayerPrefs.GetInt("ENDLESS_BAIT"); } set { PlayerPrefs.SetInt("ENDLESS_BAIT", value); } }

	/// <summary>
	/// These fields keep their values from scene to scene and are lost only when the process ends.
	/// </summary>
	public static bool isPlaying;
	public static int loadSavedGame;
	public static int hrad;
	public static int rating;

	// время игры
	public static float GTIME_SEC;
	public static int GTIME_HOUR, GTIME_DAY;

	// игрок
	public static float HUNGRY, COLD, HEALTH, MEAT;
	public static int TREE, BULLET, CLIP;
	public static float POSX, POSY, POSZ;
	public static int isBearEnemy, isWolfEnemy, isBoarEnemy;

	// рыбалка
	public static int Lake;
	public static int MONEY, GOLD;
	public static int OparishCnt, MotilCnt, MalekCnt, MormishCnt;
	public static int buyedrod1, buyedrod2, buyedrod3;
	public static int lic2, lic3, lic4;
}

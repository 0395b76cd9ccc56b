/*
 * Button handlers for the menu and game scenes, sharing state through the static Global class.
 * Start caches the scene objects that the handlers use. In game, the gun, build and fishing modes
 * are toggles, and each one turns off the other modes before it turns itself on. Menu buttons
 * switch panels or load the "menu" and "preloader" scenes. The new-game panel reads level and
 * length choices from the names of the selected buttons, then refreshes which level buttons are
 * open. Leaderboard buttons sign in to Play Games, load scores or submit Global.rating, and failed
 * or successful submissions are logged through GPGManager events.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class btn_main : MonoBehaviour {
	public GameObject gun1;
	public GameObject gun2;
	public GameObject gun_pan;
	public GameObject pan_fishing;
	public GameObject btn_door;
	public GameObject bur;
	public GameObject btn_2gun;
	public GameObject type;
	public GameObject destr1;
	public GameObject setb;
	public GameObject rotb;
	public GameObject canc1;
	public GameObject destr2;
	public GameObject canc2;
	public GameObject pan1;
	public GameObject pan2;
	public GameObject pan3;
	public GameObject btn_build;
	public GameObject btn_gun1;
	public GameObject btn_gun2;
	public GameObject btn_fishing;
	public GameObject btn_map;
	public GameObject menu;
	public GameObject newGame;

	public  string leaderboardID;

	/// <summary>
	/// These are filled once in Start; lev stays null in the "menu" scene, so any handler that uses
	/// it checks the scene name first.
	/// </summary>
	private UI_shooter UI;
	private lng ln;
	private levels lev;
	private DoorScript door;
	private GameObject click5;

	
	void Start () {
		
		UI = FindObjectOfType<UI_shooter>();
		ln = FindObjectOfType<lng>();
		if (Application.loadedLevelName != "menu") {
			lev = FindObjectOfType<levels>();
		}
		door = FindObjectOfType<DoorScript>();
		click5 = GameObject.Find("click5");
	}


	void Update () {
		if (Application.loadedLevelName != "menu") {
			// The second-gun button shows only when that gun is unlocked and the first gun is out
			// but the second isn't; the activeSelf check avoids calling SetActive(false) again
			// every frame.
			if ((Global.SECOND_GUN == 1) && (gun1.activeSelf == true) && (gun2.activeSelf == false)) {
				btn_2gun.SetActive(true);
			} else {
				if (btn_2gun.activeSelf == true) {
					btn_2gun.SetActive(false);
				}
			}
		}
		
	}


	/// <summary>
	/// When no gun is shown, build mode and the fishing panel are closed through their own toggles
	/// before gun1 appears; otherwise both guns and the panel are hidden.
	/// </summary>
	public void ShowGun() {
		if ((gun1.activeSelf == false) && (gun2.activeSelf == false)) {

			if(FindObjectOfType<BuildManager>().enabled == true){
				ShowBuild();
			}
			if (pan_fishing.activeSelf == true) {
				ShowFishing();
			}
			gun_pan.SetActive(true);
			gun1.SetActive(true);
		} else {
			gun_pan.SetActive(false);        
			gun2.SetActive(false);
			gun1.SetActive(false);

		}
	}
	
	/// <summary>
	/// This only switches gun1 to gun2; it has no branch that switches back.
	/// </summary>
	public void ChangeGun() {
		if ((Global.SECOND_GUN == 1) ) {

			gun1.SetActive(false);
			gun2.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// The branch follows BuildManager.enabled. On entry ShowGun is called only while a gun is
	/// active, so it takes its hiding branch and never calls back into ShowBuild; the exit branch
	/// doesn't call ShowGun, so the two methods can't recurse.
	/// </summary>
	public void ShowBuild() {
		if(FindObjectOfType<BuildManager>().enabled == false){
			if((gun1.activeSelf == true) || (gun2.activeSelf == true)){
				ShowGun();
			}
			FindObjectOfType<FPSInputControllerMobile>().enabled = false;
			FindObjectOfType<Player>().btn_build_sub.SetActive(true); 
			FindObjectOfType<BuildManager>().enabled = true;
			FindObjectOfType<BuildMode>().btn_show_types2();
			btn_build.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("i/btn_building_exit2");

		}else{
			FindObjectOfType<FPSInputControllerMobile>().enabled = true;
			FindObjectOfType<Player>().btn_build_sub.SetActive(false);
			FindObjectOfType<BuildManager>().enabled = false;
			FindObjectOfType<BuildMode>().Types.SetActive(false);
			btn_build.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("i/btn_building");
			// Destroying the instance BuildMode holds keeps it from remaining in the scene after
			// build mode ends.
			if(FindObjectOfType<BuildMode>().CurrentInstance != null){
				Destroy(FindObjectOfType<BuildMode>().CurrentInstance);
			}
		}
	}
	
	/// <summary>
	/// The panel is flipped first, and the branch then follows its new state: closing it hides the
	/// drill, hook and rod, resets walking and restores player movement, while opening it hides the
	/// guns and disables every movement component.
	/// </summary>
	public void ShowFishing () {
		pan_fishing.SetActive(!pan_fishing.activeSelf);
		if(pan_fishing.activeSelf == false){ 
			if(bur.activeSelf == true){
				bur.SetActive(false);
			}
			FindObjectOfType<MouseLook> ().HideHook ();
			if (FindObjectOfType<MouseLook>().isRodShow == true) {
				FindObjectOfType<MouseLook> ().HideRod ();

			}

			FindObjectOfType<MouseLook>().isWalking = true;

			FindObjectOfType<MouseLook>().WalkTime = 0;

			FindObjectOfType<MouseLook>().ClearFish();
			FindObjectOfType<FPSController>().enabled = true;
			// FPSInputController is disabled in both branches; on close, only the mobile input
			// controller is turned back on.
			FindObjectOfType<FPSInputController>().enabled = false;
			FindObjectOfType<FPSInputControllerMobile>().enabled = true;
			GameObject.Find ("Player").GetComponent<CharacterController>().enabled = true;
			GameObject.Find ("Player").GetComponent<CharacterMotor>().enabled = true;
			
			btn_fishing.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("i/btn_bur");
		} 
		else{
			if((gun1.activeSelf == true) || (gun2.activeSelf == true)){
				gun_pan.SetActive(false);        
				gun2.SetActive(false);
				gun1.SetActive(false);
			}
			if(bur.activeSelf == false){ 
				bur.SetActive(true);
			}
			FindObjectOfType<MouseLook>().btnMapBur();
			FindObjectOfType<FPSController>().enabled = false;                  
			FindObjectOfType<FPSInputController>().enabled = false;
			FindObjectOfType<FPSInputControllerMobile>().enabled = false;

			GameObject.Find ("Player").GetComponent<CharacterController>().enabled = false;
			GameObject.Find ("Player").GetComponent<CharacterMotor>().enabled = false;

			btn_fishing.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("i/btn_bur_exit");

		}
	}

	public void btnMenu() {
		// In every handler the click sound plays only when Global.SFX is 0.
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}

		Application.LoadLevel("menu");

	}

	public void btnOpenDoor () {
		// Nothing happens while door.CanUse is false; DoorStatus true selects the closing move.
		// The coroutine runs on this component, so it stops if this object is deactivated.
		if(door.CanUse){
			if(door.DoorStatus){
				StartCoroutine(door.MoveDoor(door.DoorClose));
			}else{
				StartCoroutine(door.MoveDoor(door.DoorOpen));
			}
		}
	}

	public void btnNewGame () {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		// In the menu scene this opens the new-game panel; in any other scene it loads the menu
		// scene instead.
		if (Application.loadedLevelName == "menu") {
			menu.SetActive(false);
			newGame.SetActive(true);
			ShowNewGameOpenedButton();
		} else {
			Application.LoadLevel("menu");
		}
	}

	public void btnGameOverContinue() {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		Application.LoadLevel("preloader");

	}
	
	public void btnContinue () {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		menu.SetActive(false);
		Global.isPlaying = true;
	}

	public void btnPlay () {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		Application.LoadLevel("preloader");
	}
	
	public void btnRating () {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		// The first press only signs in; a press made while signed in loads all-time scores for
		// leaderboardID.
		PlayGameServices.enableDebugLog( true );
		if( !PlayGameServices.isSignedIn() ) {
			PlayGameServices.authenticate();
		} else {
			PlayGameServices.loadScoresForLeaderboard( leaderboardID, GPGLeaderboardTimeScope.AllTime, false, false );
		}
	}
	
	public void btnQuit() {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		Application.Quit();
	}

	
	public void btnExitNewGame() {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		menu.SetActive(true);
		newGame.SetActive(false);
	}
	
	public void btnGameType1() {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		// The level number is the ninth character of the clicked button's name, so a name whose
		// ninth character is '3' selects level 3; a shorter name or a non-digit character throws.
		Global.level = System.Convert.ToInt32(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Substring (8, 1));
		
		// In a game scene the level is reset and reloaded in place through lev; from the menu the
		// preloader scene is loaded.
		if (Application.loadedLevelName != "menu") {
			lev.ResetVar();
			lev.LevelReset();
			lev.LoadLevel();
			newGame.SetActive(false);
		} else {
			newGame.SetActive(false);
			Application.LoadLevel("preloader");
		}
		
	}
	
	public void btnGameType2() {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();		
		}
		Global.gamelenght = System.Convert.ToInt32(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Substring (8, 1));
		
		// For example, a length of 3 gives hrad = 1200.
		Global.hrad = 400 * Global.gamelenght;
		
		ShowNewGameOpenedButton();
		
	}

	public void ShowNewGameOpenedButton() {
		
		// A value of 0 is raised to 1, so at least the first level button stays usable.
		if (Global.AllowLevel == 0) {
			Global.AllowLevel = 1;
		}
		
		// Tagged objects are sorted by name so that their indexes line up with level numbers
		// across both loops.
		var shop_br = from shop in GameObject.FindGameObjectsWithTag("shop")
			orderby shop.name ascending
				select shop;
		GameObject[] shop_ar = shop_br.ToArray();
		
		if (shop_ar.Length>0) {
			// Indexes from AllowLevel through 6 become non-interactable, and lower ones are left
			// as they are; with AllowLevel 3, buttons 3 to 6 are locked. The i < Length check
			// skips indexes that have no object.
			for (int i = Global.AllowLevel; i < 7; i++) {
				
				if ((i < shop_ar.Length) && (shop_ar[i].GetComponent<UnityEngine.UI.Button>() != null))
					shop_ar[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
				
			}
		}
		
		shop_br = from shop in GameObject.FindGameObjectsWithTag("img_car")
			orderby shop.name ascending
				select shop;
		shop_ar = shop_br.ToArray();
		
		if (shop_ar.Length>0) {
			// Images from AllowLevel − 1 through 5 are shown, one index lower than the buttons;
			// with AllowLevel 3, images 2 to 5 are enabled.
			for (int i = Global.AllowLevel - 1; i < 6; i++) {
				
				if ((i < shop_ar.Length) && (shop_ar[i].GetComponent<UnityEngine.UI.Image>() != null))
					shop_ar[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
				
			}
		}
		int c1 = 0;
		
		var shopg = from shop in GameObject.FindGameObjectsWithTag("menu1")
			orderby shop.name ascending
				select shop;
		
		foreach (GameObject ng in shopg.ToArray()) {
			// Texts get entries indexed by LANGUAGE, 11 and a counter that rises in name order.
			ng.GetComponent<UnityEngine.UI.Text>().text = ln.L.w[Global.LANGUAGE, 11, c1];
			
			c1 = c1 + 1;
		}
		
		int c = 1;
		int k;
		// A length of 5 maps to marker 4. The marker whose 1-based position equals k becomes fully
		// transparent, and the others get alpha 0.1; with length 2, only the second image is
		// hidden.
		if (Global.gamelenght == 5) {
			k = 4;
		} else {
			k = Global.gamelenght;
		}
		var shopd = from shop in GameObject.FindGameObjectsWithTag("lunka")
			orderby shop.name ascending
				select shop;
		
		foreach (GameObject ld in shopd.ToArray()) {
			Color old2 = ld.GetComponent<UnityEngine.UI.Image>().color;
			if (c != k) {
				old2.a = 0.1f;
			}
			if (c == k) {
				old2.a = 0.0f;
			}
			ld.GetComponent<UnityEngine.UI.Image>().color = old2;
			c=c+1;
		}
		
	}
	
	public void ChangeMeatBullet() {
		if(Global.SFX == 0){
			click5.GetComponent<AudioSource>().Play();
		}
		// Costs 6 meat and needs at least 12.
		if(Global.MEAT > 11){
			Global.MEAT -= 6;
			// A diff outside 0 to 2 still spends the meat but adds no clip.
			switch (Global.diff) {
			case 0:
				Global.CLIP = Global.CLIP + 20;
				break;
			case 1:
				Global.CLIP = Global.CLIP + 10;
				break;
			case 2:
				Global.CLIP = Global.CLIP + 4;
				break;
			}
			if(gun1.activeSelf == true){
				// Only the gun that is currently active gets the extra ammo.
				gun1.GetComponent<Gun>().AmmoPack += FindObjectOfType<Gun>().ClipSize; 
			}
			if(gun2.activeSelf == true){
				gun2.GetComponent<Gun>().AmmoPack += FindObjectOfType<Gun>().ClipSize; 
			}
			
		}
		// The window closes whether or not the exchange happened.
		UI.WndClose();
	}
	
	public void SubmScore() {
		// The outcome arrives later through the handlers that OnEnable subscribes.
		PlayGameServices.submitScore( leaderboardID, Global.rating);
	}
	
	
	void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable keeps the static events from calling
		// this component while it is disabled or destroyed.
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
	}
	
	
	void OnDisable() {
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
	}
	
	
	public void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	
	
	public void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log( "submitScoreSucceededEvent" );
		Prime31.Utils.logObject( scoreReport );
	}
	

}

/*
 * Sets up and runs one survival level, sharing nearly all of its state through static Global
 * fields. Start fills in a default game length and level, derives the ring width hrad and gathers
 * the scene's controller components. It then either restores the saved player position or resets
 * the survival counters, and finally calls LoadLevel. LoadLevel sets object density, retags the
 * animal objects and has GameSpace4 create objects. DistCheck, given an array of plane positions,
 * places the house and the helicopter on matching planes as the player's distance from the origin
 * grows. Update handles death once the camera animation ends and refills bait by game hour and
 * day.
 */
using UnityEngine;

public class levels : MonoBehaviour {

	
	public int levlenght = 2000; //длина одного уровня
	public int hrad; //расстояние от начала координат остальных домов
	GameObject instance;
	
	/// <summary>
	/// Last game day and hour at which bait was refilled. Both start at 0 when the component is
	/// created, so the first Update after a reset to day 1 triggers the daily refill.
	/// </summary>
	int last_add_day;
	float last_add_hour;
	
	public int morc0 = 30; //мормыш, пополняется раз в сутки
	public int motc0 = 50; //мотыль, пополняется каждый час
	
	public int opc0 = 20; //опарыш, пополняется каждый час
	public int malc0 = 10; //малек, пополняется раз в сутки
	
	Player pl;
	GameSpace4 gs;
	MouseLook ml;
	btn_main bt;
	UI_shooter ui;
	lng l;
	MsgSys msgS;
	
	/// <summary>
	/// Material names loaded from Resources/Skyboxes. LoadSkybox picks one at random and sets the
	/// directional light intensity from its index.
	/// </summary>
	string[] skybox = { "DawnDusk Skybox", "Eerie Skybox", "Overcast1 Skybox", "StarryNight Skybox", "Sunny2 Skybox", "Sunny3 Skybox" }; 
	
	/// <summary>
	/// Value of Time.time captured when LoadLevel starts a level.
	/// </summary>
	public float playtime;
	// Use this for initialization
	void Start () {
		
		// A zero length becomes 1, which gives hrad 400 rather than 0; DistCheck divides by hrad.
		if (Global.gamelenght == 0)
			Global.gamelenght = 1;
		if (Global.level == 0)
			Global.level = 1;
		
		// The ring width grows with game length: a length of 1 gives 400 and a length of 3 gives
		// 1200.
		hrad = Global.gamelenght * 400;

		house_pos = new Vector3[1000];
		
		pl = FindObjectOfType<Player>();
		gs = FindObjectOfType<GameSpace4>();
		ml = FindObjectOfType<MouseLook>();
		bt = FindObjectOfType<btn_main>();
		msgS = FindObjectOfType<MsgSys>();
		l = FindObjectOfType<lng>();
		
		
		
		ui = FindObjectOfType<UI_shooter>();
		
		// A saved game is restored only when Global.loadSavedGame is 0 and the Player object
		// already sits more than 100 units from the origin horizontally. Otherwise the counters
		// are reset and the player is placed at the start.
		if (Global.loadSavedGame == 0 && CalcRad(GameObject.Find("Player")) > 100) LoadSavedGame();
		else ResetVar();
		
		// Runs after either branch, so gs.PreInit and gs.Set(1) have already been called when
		// LoadLevel asks gs to count and initiate objects.
		LoadLevel();
		

	}

	/// <summary>
	/// Removes each active object tagged Enemy or decor with DestroyImmediate, so they are already
	/// gone if later code in the same frame searches by tag.
	/// </summary>
	public void LevelReset() {
		GameObject[] go;

		if (GameObject.FindGameObjectsWithTag("Enemy").Length>0) {
			go = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject obj in go) 
				DestroyImmediate(obj);
		}
		
		
		
		go = GameObject.FindGameObjectsWithTag("decor");
		foreach (GameObject obj in go) 
			DestroyImmediate(obj);
		
	}
	
	/// <summary>
	/// Only levels above 2 change the sky; levels 1 and 2 keep the scene's own skybox and light.
	/// </summary>
	public void LoadSkybox() {
		if (Global.level > 2) {
			// Random.Range with int arguments excludes the upper bound, so sk runs from 0 to 5 and
			// is always a valid index. Indices 0 to 2 get intensity 1, and indices 4 and 5 get
			// 1.8.
			int sk = Random.Range(0, skybox.Length);
			// Index 3 is the starry night sky, so the sun is switched off.
			if (sk == 3)
				GameObject.Find ("Directional light").GetComponent<Light>().intensity = 0;
			else if (sk == 0 || sk == 1 || sk == 2)
				GameObject.Find ("Directional light").GetComponent<Light>().intensity = 1;
			else
				GameObject.Find ("Directional light").GetComponent<Light>().intensity = 1.8f;
			
			RenderSettings.skybox = Resources.Load<Material>("Skyboxes/" + skybox[sk]);
			
		}
		
	}
	
	/// <summary>
	/// Moves the player to the saved Global position and moves Plane to an offset of -72, -66 from
	/// it. This is the same layout ResetVar uses at the origin. It then leaves any fishing or build
	/// mode before reinitialising gs.
	/// </summary>
	public void LoadSavedGame() {
		
		GameObject.Find("Player").transform.position = new Vector3(Global.POSX,Global.POSY,Global.POSZ);
		GameObject.Find("Player").transform.eulerAngles = new Vector3(0,75,0);
		GameObject.Find("Plane").transform.position = new Vector3(Global.POSX - 72,-17,Global.POSZ-66);
		ResetGP();
		
		gs.PreInit();
		gs.Set(1);
	}

	

	/// <summary>
	/// Starts a fresh game on day 1 at hour 0 with full hunger, cold and health, 40 wood, bait
	/// counts at their caps and all three predator flags on. No house or helicopter is placed, and
	/// the player stands at (0,2,0) facing 75 degrees.
	/// </summary>
	public void ResetVar() {
		Global.GTIME_SEC = 0;
		Global.GTIME_HOUR =0;
		Global.GTIME_DAY =1;
		Global.HUNGRY = 100;
		Global.COLD = 100;
		Global.HEALTH = 100;
		Global.MEAT = 0;
		Global.TREE = 40;
		
		// Difficulty 0, 1 and 2 put 30, 20 and 10 in CLIP, each with 10 in BULLET; any other value
		// leaves both unchanged.
		switch(Global.diff) {
		case 0:
			Global.BULLET = 10;
			Global.CLIP = 30;
			break;
		case 1:
			Global.BULLET = 10;
			Global.CLIP = 20;
			break;
		case 2:
			Global.BULLET = 10;
			Global.CLIP = 10;
			break;
		}
		
		Global.OparishCnt = opc0;
		Global.MotilCnt = motc0;
		Global.MalekCnt = malc0;
		Global.MormishCnt = morc0;
		
		
		Global.isBearEnemy=1;
		Global.isWolfEnemy=1;
		Global.isBoarEnemy=1;
		
		
		
		
		// A new array reads x = 0 in every zone, which DistCheck treats as no house yet. Entry 0
		// is taken from Plane before Plane is moved below.
		house_pos = new Vector3[1000];
		house_pos[0] = GameObject.Find("Plane").transform.position;
		
		
		// An x of 0 marks the helicopter as not yet placed.
		helic_pos = new Vector3(0,0,0);
		
		GameObject.Find("Player").transform.position = new Vector3(0,2,0);
		GameObject.Find("Player").transform.eulerAngles = new Vector3(0,75,0);
		GameObject.Find("Plane").transform.position = new Vector3(-72,-17,-66);
		ResetGP();

		msgS.Start();

		
		gs.PreInit();
		gs.Set(1);
	}
	
	
	/// <summary>
	/// Returns the player to walking. If the fishing panel is open, it hides hook and rod, clears
	/// the fish and re-enables the character controller, motor and mobile input. If the build
	/// submenu button is shown, it hides it and turns BuildManager off. The damage display is
	/// hidden in every case.
	/// </summary>
	public void ResetGP() {
		
		if (bt.pan_fishing.activeSelf) {
			ml.HideHook();
			ml.HideRod();
			
			ml.isWalking = true;
			ml.WalkTime = 0;
			
			ml.ClearFish();
			FindObjectOfType<FPSController>().enabled = true;
			FindObjectOfType<FPSInputController>().enabled = false;
			FindObjectOfType<FPSInputControllerMobile>().enabled = true;
			GameObject.Find("Player").GetComponent<CharacterController>().enabled = true;
			GameObject.Find("Player").GetComponent<CharacterMotor>().enabled = true;
		}
		
		if (pl.btn_build_sub.activeSelf == true) {
			pl.btn_build_sub.SetActive(false);
			
			FindObjectOfType<BuildManager>().enabled = false;
			FindObjectOfType<FPSInputControllerMobile>().enabled = true;	
		}
		
		
			
		msgS.HideDamage();

		
		
	}
	/// <summary>
	/// Marks the game as playing, sets object density from the graphics setting and tags the animal
	/// objects for the chosen level. Then gs counts and creates objects in mode 2.
	/// </summary>
	public void LoadLevel() {
		

		Global.isPlaying=true;
		playtime = Time.time;
		
		
		// GRAF1 values 1 to 5 set gs.k and gs.s, ranging from 5 and 1 up to 20 and 20. Any other
		// value keeps the current ones.
		switch(Global.GRAF1) {
			case 1: // мало деревьев
				gs.k=5; gs.s=1; // оптимальные значения
				break;
			case 2: // стандарт
				gs.k=5; gs.s=5; //исходные данные
				break;
			case 3: // много деревьев
				gs.k=10; gs.s=10;
				break;
			case 4: // деревьев и монстров намного больше
				gs.k=15; gs.s=15; 
				break;
			case 5: // деревьев и монстров намного больше
				gs.k=20; gs.s=20; 
				break;	
		}
		
		// Each level tags one animal object enemy_par and one or two enemy_rep, and leaves the
		// rest Untagged. For example, level 4 gives the wolf enemy_par and the fox and rabbit
		// enemy_rep. GameObject.Find needs all six clones present and active. A level above 6
		// changes no tags.
		switch(Global.level) {
			case 1: // кабаний перевал
				GameObject.Find("BEAR(Clone)").tag = "Untagged";
				GameObject.Find("BOAR(Clone)").tag = "enemy_par";
				GameObject.Find("FOX(Clone)").tag = "Untagged";
				GameObject.Find("RABBIT(Clone)").tag = "Untagged";

				GameObject.Find("STAG(Clone)").tag = "enemy_rep";
				GameObject.Find("STANDARD_WOLF(Clone)").tag = "Untagged";

				break;
			case 2: // заячья полянка
				GameObject.Find("BEAR(Clone)").tag = "Untagged";
				GameObject.Find("BOAR(Clone)").tag = "enemy_rep";
				GameObject.Find("FOX(Clone)").tag = "Untagged";
				GameObject.Find("RABBIT(Clone)").tag = "enemy_par";

				GameObject.Find("STAG(Clone)").tag = "Untagged";
				GameObject.Find("STANDARD_WOLF(Clone)").tag = "Untagged";
				break;
			case 3: // лисья нора
				GameObject.Find("BEAR(Clone)").tag = "Untagged";
				GameObject.Find("BOAR(Clone)").tag = "Untagged";
				GameObject.Find("FOX(Clone)").tag = "enemy_par";
				GameObject.Find("RABBIT(Clone)").tag = "enemy_rep";

				GameObject.Find("STAG(Clone)").tag = "Untagged";
				GameObject.Find("STANDARD_WOLF(Clone)").tag = "Untagged";

				break;
			case 4: // волчий лог
				GameObject.Find("BEAR(Clone)").tag = "Untagged";
				GameObject.Find("BOAR(Clone)").tag = "Untagged";
				GameObject.Find("FOX(Clone)").tag = "enemy_rep";
				GameObject.Find("RABBIT(Clone)").tag = "enemy_rep";

				GameObject.Find("STAG(Clone)").tag = "Untagged";
				GameObject.Find("STANDARD_WOLF(Clone)").tag = "enemy_par";
				break;
			case 5: // оленье озеро
				GameObject.Find("BEAR(Clone)").tag = "Untagged";
				GameObject.Find("BOAR(Clone)").tag = "enemy_rep";
				GameObject.Find("FOX(Clone)").tag = "Untagged";
				GameObject.Find("RABBIT(Clone)").tag = "enemy_rep";

				GameObject.Find("STAG(Clone)").tag = "enemy_par";
				GameObject.Find("STANDARD_WOLF(Clone)").tag = "Untagged";
				break;
			case 6: // медвежья берлога
				GameObject.Find("BEAR(Clone)").tag = "enemy_par";
				GameObject.Find("BOAR(Clone)").tag = "Untagged";
				GameObject.Find("FOX(Clone)").tag = "Untagged";
				GameObject.Find("RABBIT(Clone)").tag = "enemy_rep";

				GameObject.Find("STAG(Clone)").tag = "enemy_rep";
				GameObject.Find("STANDARD_WOLF(Clone)").tag = "Untagged";
				break;
			
		}


		gs.LoadObjCnt();
		gs.InitiateObj(2); //2 - level mode
	}

	/// <summary>
	/// Horizontal distance from the origin, ignoring y. For example, (30, 5, 40) gives sqrt(900 +
	/// 1600) = 50. The Abs calls do not change the squares.
	/// </summary>
	public float CalcRad(GameObject obj) {
		Vector3 pos = obj.transform.position;
		return Mathf.Sqrt(Mathf.Abs(pos.x)*Mathf.Abs(pos.x) + Mathf.Abs(pos.z)*Mathf.Abs(pos.z) );
	}

	/// <summary>
	/// House positions per zone, indexed by ring number (r_player / hrad, truncated). An x of 0
	/// means the zone has no house yet.
	/// </summary>
	public Vector3[] house_pos;
	public GameObject house;
	public GameObject house_plane1,house_plane2;
	
	public GameObject helic,helic_plane;
	public Vector3 helic_pos;
	
	/// <summary>
	/// The first loop fills house_pos for rings the player has moved past. The second loop shows
	/// the house when the current ring's entry equals a plane position. The helicopter part does
	/// the same once the player is beyond the whole route length. Placement reads Planez indices 1
	/// to 3 when the player's z is positive and 5 to 7 otherwise.
	/// </summary>
	public void DistCheck(Vector3[] Planez) {

		Vector3 playerpos = GameObject.Find("Player").transform.position;
		Vector3 housepos = house_plane1.transform.position;
		float r_player = Mathf.Sqrt(Mathf.Abs(playerpos.x) * Mathf.Abs(playerpos.x) + Mathf.Abs(playerpos.z) * Mathf.Abs(playerpos.z));
		
		// Number of rings checked. With levlenght at 2000 this is 5 for any game length, e.g.
		// 2*2000/800 = 5.
		int k = Global.gamelenght * levlenght / hrad;
		// Starts at the ring after the player's own. With hrad 800 and r_player 1000 the loop runs
		// i = 2, 3, 4, and only i = 2 passes the distance test, which fills house_pos[1].
		for (int i = 1 + (int)(r_player/hrad); i < k; i++) {
			// The i - 1 > 0 test skips zone 0, whose entry ResetVar takes from Plane.
			if (i-1 > 0 && 
			r_player > (i-1)*hrad && //если игрок в "своей" заоне, но дом уже сработал в другой зоне, больше не активируется
			!house.activeSelf && 
			house_pos[i-1].x == 0)
			{
				


				if (playerpos.z > 0) 
					house_pos[i-1] = Planez[Random.Range(1,4)];
				else
					house_pos[i-1] = Planez[Random.Range(5,8)];

				
				print ("active house " + i);
				// Clears the shown flag of message 14 once its MsgTm stamp is more than msgS.mtm0
				// older than Time.time.
				if (msgS.isMsgShow[14] &&
					msgS.MsgTm[14] < Time.time - msgS.mtm0)
						msgS.isMsgShow[14] = false;
				
				print (housepos.ToString());
				
			}			
		}
		

		
		bool flag = false;
		for (int i=0;i<Planez.Length;i++) {
			// Compares each plane with the entry for the player's current ring, e.g. house_pos[1]
			// for r_player 1000 and hrad 800.
			if (Planez[i] == house_pos[(int)(r_player/hrad)]) {
				if (i == 8 && Planez[i] == house_plane1.transform.position) {
					house.SetActive (true);

				}
				
				else {
					// Swaps names between house_plane1 and the plane named Plane plus index + 2,
					// so Planez[0] pairs with Plane2.
					GameObject.Find ("Plane" + (i+2)).name = house_plane1.name;
					house_plane1.name = "Plane" + (i+2);
					house.SetActive(true);
				}
				
				flag = true;
			}
		}
		// The house is hidden when no plane position matches the current ring's entry.
		if (!flag)
			house.SetActive (false);







//-----------------------------------		
		
		if (r_player > Global.gamelenght * levlenght &&
			!helic.activeSelf && 
			helic_pos.x == 0) 
		{
			
			// Reached once r_player exceeds gamelenght * levlenght (2000 for a length of 1) and
			// the helicopter is not yet placed. It uses the same plane choice as the house.
			if (playerpos.z > 0) 
				helic_pos = Planez[Random.Range(1,4)];
			else
				helic_pos = Planez[Random.Range(5,8)];
			
			print ("active helic");

			// Same expiry rule as for message 14, applied to message 15.
			if (msgS.isMsgShow[15] &&
				msgS.MsgTm[15] < Time.time - msgS.mtm0)
					msgS.isMsgShow[15] = false;
			
		}
		
		flag = false;
		for (int i=0;i<Planez.Length;i++) {
			if (Planez[i] == helic_pos) {
				if (i == 8 && Planez[i] == helic_plane.transform.position) {
					helic.SetActive (true);
					
				}
				
				else {
					// Same name swap as for the house, using helic_plane.
					GameObject.Find ("Plane" + (i+2)).name = helic_plane.name;
					helic_plane.name = "Plane" + (i+2);
					helic.SetActive(true);
				}
				
				flag = true;
			}
		}
		if (!flag)
			helic.SetActive (false);
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (Global.isPlaying) {
			
			// Death waits for the Main Camera animation to stop. While the animation plays, health
			// is set to 0.01, which keeps this branch from running on the next frame.
			if (Global.HEALTH <= 0) 
				if (GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying == false) {
					// Closes open build, gun and fishing panels through btn_main, then shows the
					// end message and stops mobile input. Clearing isPlaying makes Update do
					// nothing further.
					msgS.HideDamage();
					
					if (FindObjectOfType<BuildManager>().enabled == true)
						bt.ShowBuild();
					
					if (bt.gun1.activeSelf== true || bt.gun2.activeSelf == true) 
						bt.ShowGun();
					
					if (bt.pan_fishing.activeSelf== true) 
						bt.ShowFishing();
					
					ui.ShowEndMsg();
					FindObjectOfType<FPSInputControllerMobile>().enabled = false;
					ResetGP();
					Global.isPlaying = false;
				} else Global.HEALTH = 0.01f;


			
		// With endless bait, each refill sets all four counts straight to their caps. It also
		// advances last_add_hour, so the limited hourly refill below does not run in the same
		// frame.
		if (Global.GTIME_HOUR > last_add_hour && Global.ENDLESS_BAIT == 1) {
				last_add_hour = Global.GTIME_HOUR+1;
				Global.OparishCnt = opc0;
				Global.MotilCnt = motc0;
				Global.MalekCnt = malc0;
				Global.MormishCnt = morc0;
			}
		
			// last_add_hour is set one past the current hour, so refills come every second game
			// hour.
			if (Global.GTIME_HOUR > last_add_hour) {
				last_add_hour = Global.GTIME_HOUR+1;
				if (Global.OparishCnt < opc0) Global.OparishCnt ++;
				if (Global.MotilCnt < motc0) Global.MotilCnt ++;
			}
			if (Global.GTIME_DAY > last_add_day) {
				last_add_day = Global.GTIME_DAY;
				// The daily refill adds 5 to MormishCnt and 2 to MalekCnt, capped. For example, 27
				// becomes min(32, 30) = 30.
				if (Global.MormishCnt < morc0) Global.MormishCnt = Mathf.Min(Global.MormishCnt + 5, morc0);
				if (Global.MalekCnt < malc0) Global.MalekCnt = Mathf.Min(Global.MalekCnt + 2, malc0);
			}	
		}
	}
}

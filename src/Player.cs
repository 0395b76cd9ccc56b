/*
 * Runs the player's survival simulation and the HUD. FixedUpdate performs a tick once per real
 * second, tracked through tme_cnt. Each tick checks shelter by raycasting around and above the
 * player, advances the game clock in Global, and drains HUNGRY and COLD at the rates Start picks
 * from Global.diff. Every physics step it refills HUNGRY from MEAT and sets HEALTH to the lower of
 * HUNGRY and COLD. It then classifies the ground through WhatIsUnder and toggles the build and
 * fish controls when that changes, and finally writes the clock and stats into named UI objects.
 */
using UnityEngine;
using UnityEngine.UI;
public class Player : MonoBehaviour {
	
	#region constants
	bool debug = true;
	public GameObject fish_go, btn_build_sub, btn_build,btn_fish,btn_hatchet,fish_gui;
	float 	dtime = 1; // время за которое 1 деление шкалы зд и гол
	float  hungry0 = 100; // сколько меяса наполняет по 1 делению
	float  cold0 = 100;	// насколько теплая одежда
	/// <summary>
	/// Public inventory limit for trees. No code in this class reads it.
	/// </summary>
	public	int  max_tree = 150; // инвентарь деревьев
	/// <summary>
	/// Hunger and cold lost per tick while walking. Start overwrites both from Global.diff.
	/// </summary>
	float	dhun = 0.2f;
	float	dcol = 0.1f;
	#endregion
	public	game_type gt;
	public enum game_type {
		no,
		walk,gun_walk,ice_walk,fishing,building
	}
	
	UI_shooter ui;
	GameSpace4 gs4;
	public string surface;
	public bool isHome = false;
	/// <summary>
	/// tme_cnt holds the Time.time of the last survival tick.
	/// </summary>
	private float tme_cnt,cntr_cnt;
	/// <summary>
	/// Set once ShowGun has been called, so the call happens only a single time.
	/// </summary>
	private bool isset;
	Vector3 prev_pos;
	Vector3 prev_pos_plane;
	lng ln;
	FPSInputControllerMobile fps;
	btn_main btn;
	GameObject tree;
	int cost=0;
/// <summary>
/// Earliest Time.time at which the Y key may open the map again.
/// </summary>
float tt;
	#region Methods
	// Use this for initialization
	public void Start () {
		ui = FindObjectOfType<UI_shooter>();
		gs4 = FindObjectOfType<GameSpace4>();
		ln = FindObjectOfType<lng>();
		fps = FindObjectOfType<FPSInputControllerMobile>();
		btn = FindObjectOfType<btn_main>();
		prev_pos = this.transform.position;

		switch(Global.diff) {
			case 0: dhun = 0.2f;	dcol = 0.1f; break;
			case 1: dhun = 0.7f; dcol = 0.4f; break;
			case 2: dhun = 1f; dcol = 0.8f; break;
		}

	}
	
	void FixedUpdate () {
		// Fires on the first physics step after one second of play.
		if(Time.time>1 && !isset){
			isset = true;
			FindObjectOfType<btn_main>().ShowGun();
		}

		// Shows the map at most once per second while Y is held.
		if(Input.GetKey(KeyCode.Y) && Time.time>tt){
			FindObjectOfType<wndmap>().onShow();
			tt=Time.time+1;
			print(FindObjectOfType<FPSInputControllerMobile>().enabled+"  ");
		}

		if(Global.isPlaying && ui != null && Global.HEALTH > 0) {
			

			Vector3 orig_pos = transform.position;
			
			RaycastHit hitinfo0;
			
			// позиция блока над головой в радиусе
			Vector3 isTestPos;
			int radius = 100;
			float dx,dz;
			float	cnt = 0;
			// условия дома
			if(tme_cnt + 1 < Time.time ) {
				cnt = 0;
				RaycastHit hitinfo2;
				int layerMask2 = 1<<9;
				// Shelter is checked only when layer 9 is within 10 units below the player.
				// Otherwise cnt stays 0 and isHome becomes false.
				if(Physics.Raycast(orig_pos,Vector3.down, out hitinfo2,10f, layerMask2)) {
				
				// Checks 24 directions, 15° apart, against each of layers 9 to 14. A sideways hit
				// within 100 adds 4.16. The upward ray does not depend on the direction, so one
				// layer overhead adds 24 × 50 = 1200. That clears the 200 threshold alone, while
				// walls alone need at least 49 sideways hits.
				for(int i=0;i<360;i+=15) {
					dx = Mathf.Sin(i*Mathf.PI/180)*radius;
					dz = Mathf.Cos(i*Mathf.PI/180)*radius;
					isTestPos = new Vector3(orig_pos.x+dx,orig_pos.y,orig_pos.z+dz);
					for(int d=9;d<15;d++) {
					int layerMask = 1<<d;
					if(Physics.Raycast(orig_pos,isTestPos-orig_pos, out hitinfo0, radius, layerMask)) {
							cnt +=4.16f;
						}
					if(Physics.Raycast(orig_pos,Vector3.up, out hitinfo0, 30f, layerMask)) {
							cnt +=50;
						}
					}
				}
				}
				if(cnt > 200) {
						isHome = true;
				}
				else {
						isHome = false;
				}
			}

			// A sheltered tick adds 3 game seconds, warms COLD by 1 up to cold0 and still drains
			// hunger at the walking rate.
			if(isHome && tme_cnt + 1 < Time.time ) {
				tme_cnt = Time.time;
				dtime = 3;
				Global.GTIME_SEC+=dtime;
				// One game hour is 60 game seconds, and a day is 24 such hours.
				Global.GTIME_HOUR = (int)(Global.GTIME_SEC/60);
				Global.GTIME_DAY = (int)(Global.GTIME_HOUR / 24);

				Global.POSX  = transform.position.x;
				Global.POSY  = transform.position.y;
				Global.POSZ  = transform.position.z;
				if(Global.COLD < cold0) {
					Global.COLD +=1;
				}
				if(Global.COLD > cold0) {
					Global.COLD = cold0;
				}
				Global.HUNGRY -= dhun;
			}
			else if(tme_cnt + 1 < Time.time) {
				tme_cnt = Time.time;
				dtime = 1;
				Global.POSX  = transform.position.x;
				Global.POSY  = transform.position.y;
				Global.POSZ  = transform.position.z;
				Global.GTIME_SEC+=dtime;
				Global.GTIME_HOUR = (int)(Global.GTIME_SEC/60);
				Global.GTIME_DAY = (int)(Global.GTIME_HOUR / 24);
				// Standing still drains a third of the walking rate. For example, at diff 1 that
				// is about 0.233 hunger and 0.133 cold per tick.
				if (!GetComponent<MouseLook>().isWalking) {
					Global.HUNGRY -= dhun/3;
					Global.COLD -= dcol/3;
				}
				else{
					Global.HUNGRY -= dhun; 
					Global.COLD -= dcol;
				}
			}

			// Runs every physics step. Filling the deficit costs 1% of it in MEAT, so HUNGRY 90
			// with MEAT 5 costs 0.1. While more than 2 MEAT remains, a further 4% is taken, which
			// gives MEAT 4.5 and HUNGRY 100. If the cost exceeds MEAT, HUNGRY gains MEAT × 100 and
			// MEAT drops to 0.
			if(Global.HUNGRY < hungry0 && Global.MEAT > 0 ) {
				if((hungry0 - Global.HUNGRY)*0.01f < Global.MEAT) {
					Global.MEAT -= (hungry0 - Global.HUNGRY) *0.01f;
					if(Global.MEAT >2 ) {
					Global.MEAT -= (hungry0 - Global.HUNGRY) *0.04f;
					}
					Global.HUNGRY = hungry0;
				}
				else {
					Global.HUNGRY += Global.MEAT / 0.01f;
					Global.MEAT = 0;
				}
			}



			// HEALTH is set to the lower of HUNGRY and COLD.
			if(Global.HUNGRY <= Global.COLD) {
				Global.HEALTH = Global.HUNGRY;
			}
			else {
				Global.HEALTH = Global.COLD;
			}

			// Buttons change only when the surface label changes, not on every step.
			if(WhatIsUnder() != surface) {
				surface = WhatIsUnder();
				switch(surface) {
					case "ice":
					btn_build.SetActive(false);
					if(ui.wndGamePlay.activeSelf){
					fish_gui.SetActive(true);
					btn_fish.SetActive(true);
					// MouseLook's Start is invoked again when stepping onto ice with the gameplay
					// window open.
					GetComponent<MouseLook>().Start();
					}

					break;
					case "terrain":
					if(!ui.wndGamePlay.activeSelf) {
						ui.wndGamePlay.SetActive(true);
						fps.enabled = true;
						}
					btn_build.SetActive(false);
					btn_build_sub.SetActive(false);
					btn_fish.SetActive(false);
					btn.pan_fishing.SetActive(false);
					break;
					case "planes":
					if(!ui.wndGamePlay.activeSelf) {
						ui.wndGamePlay.SetActive(true);
						fps.enabled = true;
						}
					btn_build.SetActive(false);
					btn_build_sub.SetActive(false);
					btn_fish.SetActive(false);
					btn.pan_fishing.SetActive(false);
					break;
					case "BLayer":
					if(!ui.wndGamePlay.activeSelf) {
						ui.wndGamePlay.SetActive(true);
						}
					btn_build.SetActive(true);
					btn_fish.SetActive(false);
					btn.pan_fishing.SetActive(false);
					break;
					
					// The empty result, meaning no layer was hit, also ends up here.
					default:
					if(!ui.wndGamePlay.activeSelf) {
						ui.wndGamePlay.SetActive(true);
						}
					btn_build.SetActive(false);
					btn_build_sub.SetActive(false);
					break;
					}
			}


			// Floors the stored hour at 8. The next tick recomputes it from GTIME_SEC.
			if(Global.GTIME_HOUR < 8) Global.GTIME_HOUR = 8;
			float hour;
			if(Global.GTIME_HOUR < 24) {
				hour = Global.GTIME_HOUR;
			}
			else {
				// The hour wraps into 0 to 23, so 30 becomes 6.
				hour = Global.GTIME_HOUR - 24 * (int)(Global.GTIME_HOUR/24);
			}
			float minute;
			if(Global.GTIME_SEC < 60) {
				minute = Global.GTIME_SEC;
			}
			else {
				// The shown minutes are GTIME_SEC modulo 60, so 125 becomes "05".
				minute = Global.GTIME_SEC - 60 * (int)(Global.GTIME_SEC/60);
			}
			// The day is shown counting from 1.
			GameObject.Find("day_v").GetComponent<Text>().text = 1+Global.GTIME_DAY +"";
			string h = ""; string m ="";
			if(hour<10) {
				h = "0"+(int)hour;
			}else {
				h = ""+(int)hour;
			}
			if(minute<10) {
				m = "0"+(int)minute;
			}else {
				m = ""+(int)minute;
			}
			
			GameObject.Find("time_v").GetComponent<Text>().text = h +":"+ m +"";
			GameObject.Find("CScrollbar").GetComponent<Scrollbar>().size = Global.COLD / 100;
			GameObject.Find("HScrollbar").GetComponent<Scrollbar>().size = Global.HUNGRY / 100;
			// The meat bar is full at 12 MEAT, while the cold and hunger bars are full at 100.
			GameObject.Find("MScrollbar").GetComponent<Scrollbar>().size = Global.MEAT / 12;
			GameObject.Find("wood_txt").GetComponent<Text>().text = Global.TREE +"";
			GameObject.Find("BulletTxt").GetComponent<Text>().text = Global.BULLET +"";
			GameObject.Find("BulletTxt2").GetComponent<Text>().text = Global.CLIP/10 +"";
		}
	}
	/// <summary>
	/// Casts a ray down from height 300 above the player's x and z and labels the ground by the
	/// highest hit. Layers are tested in the order 17, 8, 16, 15, and a later layer wins only if
	/// its hit is strictly higher. The result is "" when nothing is hit.
	/// </summary>
	public string WhatIsUnder () {

		float x,z,y;
		string res = "";
		float linel = -1000;
		x = transform.position.x;
		z = transform.position.z;
		y = transform.position.y;
		Ray	h = new Ray(new Vector3(x,300,z),-Vector3.up);
		RaycastHit hit, hit2;
		int layerMask17 =1<<17;
		int layerMask8 = 1<<8;
		int layerMask16 = 1<<16;
		int layerMask15 = 1<<15;
		float dist = 3;
		bool isOver = false;

		if(Physics.Raycast(h, out hit, 1000, layerMask17)) {
			if (linel < hit.point.y) {
				// Layer 17 counts as "ice" only if none of 12 probes, spaced 30° apart at radius
				// 3, hits layer 16 above the ice point.
				for(int i=0;i<360;i+=30) {
					Ray h2 = new Ray(new Vector3(x+Mathf.Sin(i*Mathf.PI/180)*dist,300,z+Mathf.Cos(i*Mathf.PI/180)*dist),-Vector3.up);
					if(Physics.Raycast(h2, out hit2, 1000, layerMask16)) {
					if(hit2.point.y>hit.point.y){
					isOver = true;
					}

					}

				}
				if(!isOver){
					res = "ice";
					linel = hit.point.y;
				}

			}
		}


		if(Physics.Raycast(h, out hit, 1000, layerMask8)) {
			if (linel < hit.point.y) {
				linel = hit.point.y;
				res = "BLayer";
			}
		}
		if(Physics.Raycast(h, out hit, 1000, layerMask16)) {
			if (linel < hit.point.y) {
				linel = hit.point.y;
				res = "terrain";
			}
		}

		if(Physics.Raycast(h, out hit, 1000, layerMask15)) {
			if (linel < hit.point.y) {
				linel = hit.point.y;
				res = "planes";
			}
		}

		return res;

	}
	
	/// <summary>
	/// Returns the highest hit y among layers 17, 8, 16 and 15 along a downward ray from height
	/// 500, or -1000 when nothing is hit.
	/// </summary>
	float GetHeight(float x, float z) {
		float	linel = - 1000;
		float 	y = - 1000;
		bool 	isPs = false;
		Ray	h = new Ray(new Vector3(x,500,z),-Vector3.up);
		RaycastHit hit;
		int layerMask = 1<<17;
		int layerMask2 = 1<<8;
		int layerMask3 = 1<<16;
		int layerMask5 = 1<<15;
		if(Physics.Raycast(h, out hit, 1000, layerMask)) {
			if (linel < hit.point.y) {

					linel = hit.point.y;

			}
		}
		
		if(Physics.Raycast(h, out hit, 1000, layerMask2)) {
			if (linel < hit.point.y) {
				linel = hit.point.y;
			}
		}
		if(Physics.Raycast(h, out hit, 1000, layerMask3)) {
			if (linel < hit.point.y) {
				linel = hit.point.y;
			}
		}
		if(Physics.Raycast(h, out hit, 1000, layerMask5)) {
			if (linel < hit.point.y) {
				linel = hit.point.y;
			}
		}

		
		return linel;
	}
	#endregion
}

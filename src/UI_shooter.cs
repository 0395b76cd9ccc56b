/*
 * Holds the scene's window objects and fills them with text for other components. MsgSys and
 * Player open message, yes/no, end and congratulation windows through it and close every
 * "wnd"-tagged window in bulk. OnGUI acts on the disp state: startgame closes the windows and
 * fills wnd0 from the language table, and Escape loads the "menu" scene, or quits when already
 * there. Update copies mtest's shared references once they exist.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_shooter : MonoBehaviour {
	public GameObject wndGamePlay,wndMainMenu,
	wndLang,wndStartGame,wndEndGame,wndCongMsg,
	wnd0,wnd1, wnd2,wndHelp1,
	wndHowto,wndHowto2,menuMulti, wndWeap,wndShop,wndReset,gui_fish;

	public enum dis {
		no,lang,main,multi,single,startgame,help1,dead,endg,howto,congr,startlev
	}
	public 	dis disp,nextdisp,prevdisp,chdisp,ndisp2, last_sound_disp;
	public enum game_type{ no,gun,ice,fish,build,hatchet}
	public game_type[]	gt;

	bool classch;

	public multigame_shooter m;

	Lang L;
	public int lngN,cpage;
	// Use this for initialization
	void Start () {
		gt = new game_type[4];
		// Registers this instance in mtest's static field.
		mtest.ui = this;
		disp =dis.single;
	}
	
	void OnGUI () {
		
		// A pending nextdisp equal to the current state is dropped.
		if (nextdisp==disp) nextdisp = dis.no;

		if(disp == dis.main) {
		}
		if(disp == dis.single) {
		}
		if(disp == dis.multi) {
		}
		// Runs on every OnGUI call while disp is startgame. onWndDisable closes windows only on
		// the first call, because chdisp remembers the state.
		if(disp == dis.startgame) {
			onWndDisable(disp);
			L.w = FindObjectOfType<lng>().L.w;
			wnd0.SetActive(true);
			GameObject.Find("ttl_wnd0").GetComponent<Text>().text = L.w[lngN,1,0];
			GameObject.Find("wnd0_txt2").GetComponent<Text>().text = "";
			GameObject.Find("wnd0_txt").GetComponent<Text>().text =  L.w[lngN,2,0];
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(Application.loadedLevelName != "menu") Application.LoadLevel("menu");
			else Application.Quit();
		}
	}
	void Update () {
		// One-shot. The copy waits until both mtest.ml and mtest.L.w are set, and classch then
		// stops retries.
		if(!classch && mtest.ml != null && mtest.L.w!=null  ) {
			m =mtest.ml;
		L = mtest.L;
		classch = true;
		
		}
		
	}
	public void GameReset () {

	}

	public void ShowMsg(string ttl, string txt, string img) {
		// The window is activated first because GameObject.Find returns only active objects, so
		// its children are not found while it is hidden.
		wnd0.SetActive(true);
		// Sprite path is "town/missions/" plus the img argument, loaded from a Resources folder.
		GameObject.Find("img_wnd0").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/missions/"+ img );
		GameObject.Find("ttl_wnd0").GetComponent<Text>().text =ttl;
		GameObject.Find("img_wnd0").GetComponent<Image>().enabled =true;
		GameObject.Find("img_wnd0_border").GetComponent<Image>().enabled =true;
		GameObject.Find("wnd0_txt3").GetComponent<Text>().text = txt;
	}

	public void ShowMsg(string txt ) {
		wnd0.SetActive(true);
		GameObject.Find("wnd0_txt").GetComponent<Text>().text = txt;
	}

	public void ShowMsgYesNo(string txt ) {
		wnd1.SetActive(true);
		// Button labels use Global.LANGUAGE rather than lngN, and the table is refreshed from lng
		// on every call.
		L.w = FindObjectOfType<lng>().L.w;
		GameObject.Find("wnd0_txt").GetComponent<Text>().text = txt;
		GameObject.Find("Ybtn1").GetComponent<Text>().text = L.w[Global.LANGUAGE,10,24];
		GameObject.Find("Ybtn2").GetComponent<Text>().text = L.w[Global.LANGUAGE,10,25];
	}

	public void ShowEndMsg() {
		wnd2.SetActive(true);
		L.w = FindObjectOfType<lng>().L.w;
		GameObject.Find("wnd0_txt").GetComponent<Text>().text =  L.w[Global.LANGUAGE,1,1];
		GameObject.Find("wnd1_txt").GetComponent<Text>().text =  L.w[Global.LANGUAGE,1,0];

		GameObject.Find("oText2").GetComponent<Text>().text = L.w[Global.LANGUAGE,1,2];
		GameObject.Find("oText1").GetComponent<Text>().text = L.w[Global.LANGUAGE,1,3];
	}

	public void ShowCongMsg(string txt) {
		wnd2.SetActive(true);
		L.w = FindObjectOfType<lng>().L.w;
		GameObject.Find("wnd0_txt").GetComponent<Text>().text = txt;
		GameObject.Find("wnd1_txt").GetComponent<Text>().text =  L.w[Global.LANGUAGE,1,4];

		GameObject.Find("oText2").GetComponent<Text>().text = L.w[Global.LANGUAGE,1,2];
		GameObject.Find("oText1").GetComponent<Text>().text = L.w[Global.LANGUAGE,1,3];
	}

	/// <summary>
	/// Returns true if any "wnd"-tagged object is active, and false when none is found.
	/// </summary>
	public bool isWndActive () {
		bool is_act = false;
		foreach (GameObject o in GameObject.FindGameObjectsWithTag("wnd")) {
			if( o.activeSelf) is_act = true;
		}
		return is_act;
	}

	/// <summary>
	/// Tag lookup returns only active objects, so closed windows are reopened through the public
	/// fields.
	/// </summary>
	public void WndClose () {
		foreach (GameObject o in GameObject.FindGameObjectsWithTag("wnd")) {
			o.SetActive(false);
		}
	}
	public void onWndDisable (dis d) {
		// Repeated calls with the same state do nothing. A change also hides wnd0's image and
		// border, so a later text-only ShowMsg opens wnd0 without the stale picture.
		if(chdisp != d) {
			GameObject[] wndss = GameObject.FindGameObjectsWithTag("wnd");
			foreach(GameObject wnd in wndss) {
				if(wnd.name == "wnd0" && wnd.activeSelf && GameObject.Find("img_wnd0").GetComponent<Image>().enabled) {
					GameObject.Find("img_wnd0").GetComponent<Image>().enabled =false;
					GameObject.Find("img_wnd0_border").GetComponent<Image>().enabled = false;
				}
				wnd.SetActive(false);
			}
			chdisp = d;
		}
	}

}

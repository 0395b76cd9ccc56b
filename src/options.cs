/*
 * Drives the options window. Language, sound and graphics picks are held in fields until submit,
 * while difficulty and help go straight into Global. Each handler changes a value and then calls
 * PreSet, which redraws every toggle and indicator sprite. onOptionsShow opens the window, fills
 * its labels and snapshots Global through StartSet. onOptionsSubmit copies the picks back to
 * Global and closes; CheckAds compares today with a no-ads date kept in PlayerPrefs.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class options : MonoBehaviour {

	public GameObject wndOptions;
	public GameObject graf1, graf2, graf3, graf4, graf5;
	public GameObject diff1, diff2, diff3, diff4, diff5;
	public GameObject bLng, bSound, bHelp, bAds;

	/// <summary>
	/// These are the pending picks the window shows; Global receives them only on submit, except
	/// language, which onBLng also writes at once.
	/// </summary>
	int pref_lang, pref_graf, pref_Snd;
	float t;
	bool startset=false;

	lng ln;
	bool hidebanner;

	// Use this for initialization
	void Start () {
	
		ln=FindObjectOfType<lng>();
	}

	void StartSet()
	{
		pref_lang=Global.LANGUAGE;
		pref_graf=Global.GRAF1;
		pref_Snd=Global.SFX;
		startset=true;
	}

	// Update is called once per frame
	void Update () {

		// Catches the window being active in the menu scene before any StartSet has run, so the
		// pending picks still come from Global.
		if(Application.loadedLevelName=="menu" && wndOptions.activeSelf && startset==false)
		{
			StartSet();
		}
	}

	public void onGraf()
	{
		if(Global.SFX == 0){ GameObject.Find("click5").GetComponent<AudioSource>().Play(); }
		// The ninth character of the pressed button's name is read as a digit and shifted by one,
		// so 0 to 4 gives levels 1 to 5 for PreSet; a shorter name or a non-digit there throws.
		pref_graf=Convert.ToInt32(EventSystem.current.currentSelectedGameObject.name.Substring(8,1))+1;
		PreSet();
	}

		public void btnDiff()
	{
		if(Global.SFX == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play(); 
		
		// Uses the same name digit as onGraf but unshifted, 0 to 4, and writes it to Global at
		// once rather than on submit.
		Global.diff=Convert.ToInt32(EventSystem.current.currentSelectedGameObject.name.Substring(8,1));
		PreSet();
	}

	public void onSound()
	{
		if(Global.SFX == 0){ GameObject.Find("click5").GetComponent<AudioSource>().Play(); }
		// 0 means sound on: PreSet shows the check sprite for 0, and clicks play only while
		// Global.SFX is 0.
		if(pref_Snd==1) { pref_Snd=0; }
		else{ pref_Snd=1; }
		PreSet();
	}

	public void onBLng()
	{
		if(Global.SFX == 0){ GameObject.Find("click5").GetComponent<AudioSource>().Play(); }
		if(pref_lang==1) { pref_lang=2; }
		else{ pref_lang=1; }
		Global.LANGUAGE=pref_lang;
		// The window is redrawn in the new language; sound and graphics picks not yet submitted stay.
		int snd=pref_Snd, graf=pref_graf;
		onOptionsShow();
		pref_Snd=snd; pref_graf=graf;
		PreSet();
	}

	public void onHelp()
	{
		if(Global.SFX == 0){ GameObject.Find("click5").GetComponent<AudioSource>().Play(); }
		if(Global.NeedHelp==0) { Global.NeedHelp=1;  }
		else 
		{
		Global.NeedHelp=0;
		}
		PreSet();
	}

	public void onAds()
	{
		if(Global.SFX == 0){ GameObject.Find("click5").GetComponent<AudioSource>().Play(); }

		wndOptions.SetActive(false);

		//purchase
		FindObjectOfType<shop>().ShowShop();
			 
		PreSet();
	}

	public void onOptionsSubmit()
	{
		if(Global.SFX == 0){ GameObject.Find("click5").GetComponent<AudioSource>().Play(); }

		Global.LANGUAGE=pref_lang;
		Global.SFX=pref_Snd;
		
		// Only a changed graphics level matters; in a level scene the level is reset and loaded
		// again, while in the menu the value just waits in Global.
		if (Global.GRAF1!=pref_graf)
		{
			Global.GRAF1=pref_graf;
			if(Application.loadedLevelName!="menu")
				{
					FindObjectOfType<levels>().LevelReset();
					FindObjectOfType<levels>().LoadLevel();
				}
		}
		onOptionsClose();
	}

	public void onOptionsClose()
	{
		if(Global.SFX == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play(); 
		wndOptions.SetActive(false);
		FindObjectOfType<UI_shooter>().wndMainMenu.SetActive(true);
	}

	public void onOptionsShow()
	{
		startset=false;
		
		GameObject[] gos =GameObject.FindGameObjectsWithTag("wnd");
		foreach(GameObject obj in gos)
		{ 
			obj.SetActive(false);
		} 
		
		if(Global.SFX == 0)  GameObject.Find("click5").GetComponent<AudioSource>().Play(); 
		wndOptions.SetActive(true);
		int i=0;
		// Labels get strings in name order, so the first name alphabetically gets entry 0 of row
		// 38 in the current language, the next gets entry 1, and so on. The search runs after the
		// window is activated because the tag search finds active objects only.
		foreach  (var g in GameObject.FindGameObjectsWithTag("settings_txt").OrderBy( go=>go.name ).ToArray())
		{ g.GetComponent<Text>().text=ln.L.w[Global.LANGUAGE,38,i]; i++; }
		
		StartSet();
		PreSet();
	}
	
	public void PreSet()
	{
		if(Global.NeedHelp==0){ bHelp.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_cross"); }
		else 
		{ 
			bHelp.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_check"); 
		}


		if((CheckAds()))
		{ bAds.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_cross"); }
		else 
		{ 
			bAds.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_check"); 
		}


		if(pref_lang==2)
		{ bLng.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_eng"); }
		else 
		{ 
			bLng.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ru"); 
		}
		
		if(pref_Snd==0)
		{ bSound.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_check"); }
		else 
		{ 
			
			bSound.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_cross"); }
		
		
		// Only graf1 changes: levels 1 to 5 show indicators ind1 to ind5, and any other value
		// leaves the sprite as it was.
		switch (pref_graf)
		{
			case 1:graf1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind1");
				break;
			case 2:graf1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind2");
				break;
			case 3:graf1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind3");
				break;
			case 4:graf1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind4");
				break;
			case 5:graf1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind5");
				break;
		}
		
		// Difficulty runs 0 to 4, so each value maps to the indicator one above it; for example, 2
		// shows ind3.
		switch (Global.diff)
		{
			case 0:diff1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind1");
				break;
			case 1:diff1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind2");
				break;
			case 2:diff1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind3");
				break;
			case 3:diff1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind4");
				break;
			case 4:diff1.GetComponent<Image>().sprite=Resources.Load<Sprite>("wndopt/options_ind5");
				break;
		}
	}
	
	
	public bool CheckAds()
	{
		bool res=false;
		float cd;
		float d=float.Parse(DateTime.Now.ToString("MM"));
		float y=float.Parse(DateTime.Now.ToString("yyyy"));
		cd=float.Parse(DateTime.Now.ToString("dd"));
		// PlayerPrefs returns 0 for missing keys, so a first run with nothing stored seeds a fixed
		// default date.
		if(PlayerPrefs.GetFloat("noads_day")==0 && PlayerPrefs.GetFloat("noads_month")==0 && PlayerPrefs.GetFloat("noads_year")==0)
		{
			PlayerPrefs.SetFloat("noads_day",14);
			PlayerPrefs.SetFloat("noads_month",5);
			PlayerPrefs.SetFloat("noads_year",2016);
		}
		// Year, then month, then day decide, and the result is true only when today is strictly
		// after the stored date. In the same year with stored month 3, day 10, today in month 3 on
		// day 10 gives false and day 11 gives true.
		if(y>PlayerPrefs.GetFloat("noads_year"))
		{
		res=true;
		}
		if(y<PlayerPrefs.GetFloat("noads_year"))
		{
		res=false;
		}
		if(y==PlayerPrefs.GetFloat("noads_year") && d<PlayerPrefs.GetFloat("noads_month"))
		{
		res=false;
		}
		if(y==PlayerPrefs.GetFloat("noads_year") && d>PlayerPrefs.GetFloat("noads_month"))
		{
		res=true;
		}
		if(y==PlayerPrefs.GetFloat("noads_year") && d==PlayerPrefs.GetFloat("noads_month") && cd<=PlayerPrefs.GetFloat("noads_day"))
		{
		res=false;
		}
		if(y==PlayerPrefs.GetFloat("noads_year") && d==PlayerPrefs.GetFloat("noads_month") && cd>PlayerPrefs.GetFloat("noads_day"))
		{
		res=true;
		}
		
		
		return res;
	}
}

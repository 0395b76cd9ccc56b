/*
 * Handles in-app purchases through GoogleIAB. btnShopAllBtn starts a purchase, and
 * purchaseSucceededEvent grants the product, shows a thanks window and consumes it. Permanent
 * products set Global flags, while two timed products push forward the no-ads date in PlayerPrefs
 * that options.CheckAds reads. ShowShop toggles the shop window and fills its labels, and
 * ShowShopOpenedButton locks the slots already owned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using System;
using UnityEngine.UI;

public class shop : MonoBehaviour {

UI_shooter ui;
lng ln;

public GameObject wnd01,wnd_shop;

string key="YOUR_GOOGLE_PLAY_LICENSE_KEY";
 
	// Use this for initialization
	
	void OnEnable ()
	{  

		GoogleIAB.init (key);  


		// Paired with the removal in OnDisable, so the handler is attached once per enable and
		// detached while disabled.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		ui=FindObjectOfType<UI_shooter>();
		ln=FindObjectOfType<lng>();
	}
	
	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	}

	void Start () {
		
		ui=FindObjectOfType<UI_shooter>();
		GoogleIAB.init (key);
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		float cd; //день
		
		float x=float.Parse(DateTime.Now.ToString("MM"));
		float z=float.Parse(DateTime.Now.ToString("yyyy"));
		cd=float.Parse(DateTime.Now.ToString("dd"));
		
		// The start date is the later of today and the stored date, compared level by level. The
		// stored year wins if it is larger; the stored month wins only when the years then match
		// and it is larger, and the stored day only when year and month both match.
		if(PlayerPrefs.GetFloat ("noads_year")>z){ z=PlayerPrefs.GetFloat ("noads_year"); }
	      if(PlayerPrefs.GetFloat ("noads_year")==z && PlayerPrefs.GetFloat ("noads_month")>x){ x=PlayerPrefs.GetFloat ("noads_month"); }
	      if(PlayerPrefs.GetFloat ("noads_year")==z && PlayerPrefs.GetFloat ("noads_month")==x && PlayerPrefs.GetFloat ("noads_day")>cd){ cd=PlayerPrefs.GetFloat ("noads_day"); }
	      
	      
	      switch(purchase.productId)
			{ 
				case "prod1": Global.SECOND_GUN=1; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,31]); break;
				case "prod2":
					// A day past 28 becomes the 1st, so three added months never land on a missing
					// day; month 11 plus 3 gives 14, which rolls over to month 2 of the next year.
					if(cd>28){ cd=1; x+=3; }
					else x+=3;
					if(x>12){ z=z+1; x=x-12; }
					PlayerPrefs.SetFloat ("noads_day",cd);
			PlayerPrefs.SetFloat ("noads_month",x);
			PlayerPrefs.SetFloat ("noads_year",z);

			ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,49,27]+"  "+Mathf.Floor(z).ToString()+"-"+Mathf.Floor(x).ToString()+"-"+Mathf.Floor(cd).ToString()); break;
				case "prod3":Global.OPEN_LEVELS=1; Global.AllowLevel=7; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,33]); break;
				case "prod4": 
				//убираем рекламу
				z=z+1;
			PlayerPrefs.SetFloat ("noads_day",cd);
			PlayerPrefs.SetFloat ("noads_month",x);
			PlayerPrefs.SetFloat ("noads_year",z);
				ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,49,29]+"  "+Mathf.Floor(z).ToString()+"-"+Mathf.Floor(x).ToString()+"-"+Mathf.Floor(cd).ToString()); break;
				case "prod5":Global.ENDLESS_AMO=1; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,35]);break;
				
				case "prod6":Global.ENDLESS_BAIT=1; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,36]); break;
			}
			
			// Consuming lets the same product id be purchased again.
			GoogleIAB.consumeProduct( purchase.productId ); 
	}
	
	/// <summary>
	/// Applies the same grants and date arithmetic to a product id given as a string, using other
	/// text entries and consuming nothing.
	/// </summary>
	void purchaseTest(string purchase)
	{
		float cd; //день
		
		float x=float.Parse(DateTime.Now.ToString("MM"));
		float z=float.Parse(DateTime.Now.ToString("yyyy"));
		cd=float.Parse(DateTime.Now.ToString("dd"));
		
		
		if(PlayerPrefs.GetFloat ("noads_year")>z){ z=PlayerPrefs.GetFloat ("noads_year"); }
	      if(PlayerPrefs.GetFloat ("noads_year")==z && PlayerPrefs.GetFloat ("noads_month")>x){ x=PlayerPrefs.GetFloat ("noads_month"); }
	      if(PlayerPrefs.GetFloat ("noads_year")==z && PlayerPrefs.GetFloat ("noads_month")==x && PlayerPrefs.GetFloat ("noads_day")>cd){ cd=PlayerPrefs.GetFloat ("noads_day"); }
	      
	      switch(purchase)
			{ 
				case "prod1": Global.SECOND_GUN=1; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,24]); break;
				case "prod2":
				if(cd>28){ cd=1; x+=3; }  else x+=3;
					if(x>12){ z=z+1; x=x-12; }
					PlayerPrefs.SetFloat ("noads_day",cd);
			PlayerPrefs.SetFloat ("noads_month",x);
			PlayerPrefs.SetFloat ("noads_year",z);
			
			ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,49,13]+"  "+Mathf.Floor(z).ToString()+"-"+Mathf.Floor(x).ToString()+"-"+Mathf.Floor(cd).ToString()); break;
				case "prod3":Global.OPEN_LEVELS=1; Global.AllowLevel=7; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,26]); break;
				case "prod4": 
				//убираем рекламу
				z=z+1;
			PlayerPrefs.SetFloat ("noads_day",cd);
			PlayerPrefs.SetFloat ("noads_month",x);
			PlayerPrefs.SetFloat ("noads_year",z);
				
				ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,49,13]+"  "+Mathf.Floor(z).ToString()+"-"+Mathf.Floor(x).ToString()+"-"+Mathf.Floor(cd).ToString()); break;
				case "prod5":Global.ENDLESS_AMO=1; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,28]);break;
				
				case "prod6":Global.ENDLESS_BAIT=1; ShowThanks(FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,29]); break;
			}
	}
		
	public void btnShopAllBtn ()
	{
		if(Global.SFX == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play(); 
		
		// The tenth character of the pressed button's name is the product number, so a digit 3
		// there buys prod3.
		int id=Convert.ToInt32(EventSystem.current.currentSelectedGameObject.name.Substring(9,1));
		GoogleIAB.init (key); 
		GoogleIAB.purchaseProduct ("prod"+id.ToString());
	}
	
	void ShowThanks(string str)
	{
		wnd01.SetActive(true);
	    GameObject.Find("ttl_wnd0").GetComponent<Text>().text=FindObjectOfType<lng>().L.w[Global.LANGUAGE,49,34];
	    GameObject.Find("wnd0_txt").GetComponent<Text>().text=string.Empty;
	    GameObject.Find("wnd0_txt2").GetComponent<Text>().text=FindObjectOfType<lng>().L.w[Global.LANGUAGE,49,35] + str;
	}

	public void ShowShop()
	{
		print("showshop "+Time.time);
		// Other windows close only when the shop is about to open; a second call hides the shop
		// again.
		if(!wnd_shop.activeSelf){ ui.WndClose(); }
		wnd_shop.SetActive(!wnd_shop.activeSelf);
		
		// Labels tagged shop take row 10 entries from 30 upward in name order; only active objects
		// are found, so they fill only when the shop has just opened.
		int i=30;
		foreach  (var g in GameObject.FindGameObjectsWithTag("shop").OrderBy( go=>go.name ).ToArray())
		{ g.GetComponent<Text>().text=FindObjectOfType<lng>().L.w[Global.LANGUAGE,10,i]; i++; }
		
		ShowShopOpenedButton();
	}
	
	public void ShowShopOpenedButton()
	{
		// Slots 0, 2, 4 and 5 in name order follow the four permanent products, so once a product
		// is owned its button locks and its wood image shows. Slots 1 and 3 stay buyable, and the
		// indexing assumes six slots.
		var g =GameObject.FindGameObjectsWithTag("img_car").OrderBy( go=>go.name ).ToArray();
		if(g.Length>0)
		{
			if(Global.SECOND_GUN==1){ g[0].GetComponent<Button>().interactable=false; }
			if(Global.OPEN_LEVELS==1){ g[2].GetComponent<Button>().interactable=false; }
			if(Global.ENDLESS_AMO==1){ g[4].GetComponent<Button>().interactable=false;}
			if(Global.ENDLESS_BAIT==1){ g[5].GetComponent<Button>().interactable=false;; }
		}

		var gos=GameObject.FindGameObjectsWithTag("wood").OrderBy( go=>go.name ).ToArray();
		if(gos.Length>0)
		{
			if(Global.SECOND_GUN==1){ gos[0].GetComponent<Image>().enabled=true; }
			if(Global.OPEN_LEVELS==1){ gos[2].GetComponent<Image>().enabled=true; }
			if(Global.ENDLESS_AMO==1){ gos[4].GetComponent<Image>().enabled=true;}
			if(Global.ENDLESS_BAIT==1){ gos[5].GetComponent<Image>().enabled=true; }
		}
	}
}

/*
 * Raises one-shot, localized player messages and a flashing damage overlay, based on the survival
 * values in Global. Each slot of isMsgShow is a flag and the matching slot of MsgTm holds an
 * expiry time. When a slot's flag is false and its condition holds, Update shows text through
 * UI_shooter, sets the flag and stamps the expiry. A separate pass closes windows shortly after a
 * stamped time passes. Slots 6 to 8 instead start a timed blink of the Death images through
 * ShowDamage and HideDamage, paced by dtm1 and dtm2.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class MsgSys : MonoBehaviour {

	/// <summary>
	/// False means the slot may fire on a later frame and true means it has fired. Start sizes the
	/// array to 20, so the slots are 0 to 19.
	/// </summary>
	public bool[]	isMsgShow;
	/// <summary>
	/// Time.time at which a slot's message expires. A value of 0 means it was never stamped, and
	/// the close check in Update skips it.
	/// </summary>
	public float[] 	MsgTm;
	bool isDeathAct;
	public float dtime_show;
	public float dtime_dist;
	/// <summary>
	/// End of the current damage-flash period (dtm1) and the time of the next blink step (dtm2).
	/// </summary>
	public float dtm1 = 0;
	public float dtm2 = 0;
	/// <summary>
	/// Lifetime in seconds of a stamped message. Slot 13 doubles it, and the damage slots use half,
	/// which is 2.5 s at the default.
	/// </summary>
	public float mtm0 = 5;
	/// <summary>
	/// When nonzero and less than 30 s old, slots 0 to 8 are held back (see Update).
	/// </summary>
	public float attack_time =0;

	UI_shooter ui;
	lng			l;
	ScoreManager score;
	// Use this for initialization
	public void Start () {
		 ui = FindObjectOfType<UI_shooter>();
		 l = FindObjectOfType<lng>();
		 score = FindObjectOfType<ScoreManager>();
		isMsgShow = new bool[20];
		MsgTm = new float[20];


		// Slots 10 to 18 start as already fired, so none of them shows until something sets its
		// flag back to false.
		isMsgShow[10] = true;
		isMsgShow[11] = true;
		isMsgShow[12] = true;
		isMsgShow[13] = true;
		isMsgShow[14] = true;
		isMsgShow[15] = true;

		isMsgShow[16] = true;

		isMsgShow[17] = true;
		isMsgShow[18] = true;
		dtm1 = 0;
		dtm2 = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		for (int i=0;i<isMsgShow.Length;i++) {
			// For each stamped slot, closes all windows on every frame during the 1.5 s after its
			// expiry, but only while wnd0 is open.
			if(isMsgShow[i] == true && MsgTm[i] < Time.time && MsgTm[i] > Time.time-1.5f && ui.wnd0.activeSelf && MsgTm[i] > 0 )
				ui.WndClose();
		}
		// Runs even when Global.isPlaying is false. It shows the summary built from the player's
		// truncated x position, the day and the hour, and marks the slot as fired again.
		if(isMsgShow[16] == false ) {
			ui.WndClose();
			int dist = (int)GameObject.FindGameObjectWithTag("Player").transform.position.x;
			ui.ShowCongMsg(l.L.w[Global.LANGUAGE,10,20]+dist+l.L.w[Global.LANGUAGE,10,21]+Global.GTIME_DAY +" "+l.L.w[Global.LANGUAGE,10,26]+" "+Global.GTIME_HOUR+" "+l.L.w[Global.LANGUAGE,10,27]+"."+l.L.w[Global.LANGUAGE,10,22]);
			isMsgShow[16]= true;
			MsgTm[16] = Time.time + mtm0;
		}
		if(Global.isPlaying == true) {
			for (int i=0;i<isMsgShow.Length;i++) {
				// Example: with attack_time = 100, slots 0 to 8 are skipped until Time.time passes
				// 130. Slots 9 and up are never held back.
				if(i>8 || attack_time == 0 || attack_time < Time.time - 30) {
					if(isMsgShow[i] == false ) {
						// Unless Global.NeedHelp is 1, only slots 6, 13 and 16 pass this check.
						// Slot 16 has no case below because it is handled above.
						if(Global.NeedHelp == 1 || i == 6 || i== 13  || i== 16) {
							switch(i) {
								case 0 :
									if(Global.COLD<75) {
									}
								break;
								case 1 :
									if(Global.COLD<45) {
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,1]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
									}
								break;
								case 2 :
									if(Global.COLD<25) {
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,2]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
									}
								break;
								case 3 :
									if(Global.HUNGRY<95) {
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,3]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
									}
								break;
								case 4 :
									if(Global.HUNGRY<50) {
									}
								break;
								case 5 :
									if(Global.HUNGRY<20) {
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,5]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
									}
								break;
								case 6:
									if(Global.HEALTH<60) {
										ShowDamage();
										isMsgShow[i]= true;
										// Starts a 2.5 s flash period that the blink block further
										// down steps through.
										dtm1 = Time.time + mtm0 /2;
									}

								break;
								case 7:
									if(Global.HEALTH<30) {
										ShowDamage();
										isMsgShow[i]= true;
										dtm1 = Time.time + mtm0 /2;
									}

								break;
								case 8:
									if(Global.HEALTH<10) {
										ShowDamage();
										isMsgShow[i]= true;
										dtm1 = Time.time + mtm0 /2;
									}

								break;
								case 9:
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,6]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;

								break;
								case 10:
									ui.ShowMsg(l.L.w[Global.LANGUAGE,10,17]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;

								break;
								case 11:
									ui.ShowMsg(l.L.w[Global.LANGUAGE,10,7]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;

								break;
								case 12:
								
									// Waits until the yes/no window is hidden and slot 11's
									// message has expired.
									if(!ui.wnd1.activeSelf && MsgTm[11]<Time.time){
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,10]+" "+(int)score.lastestDistance +" "+l.L.w[Global.LANGUAGE,10,11]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
									}
								break;
								case 13:
										ui.WndClose();
										ui.ShowMsgYesNo(l.L.w[Global.LANGUAGE,10,15]+" "+10 +" "+l.L.w[Global.LANGUAGE,10,16]);
										isMsgShow[i]= true;
										// The yes/no prompt is stamped for twice the usual
										// lifetime, 10 s at the default.
										MsgTm[i] = Time.time + 2*mtm0;

										
								break;
								case 14:
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,18]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;

									
								break;
								case 15:
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,19]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;

									
								break;
								case 17:
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,9]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
								break;
								
								case 18:
										ui.ShowMsg(l.L.w[Global.LANGUAGE,10,23]);
										isMsgShow[i]= true;
										MsgTm[i] = Time.time + mtm0;
								break;

							}
						}
					}
				}
			}
			
			// Alternates the overlay every 0.3 s while the flash period lasts. A visible overlay
			// is hidden and dtm2 is pushed on, and a hidden one is shown again by ShowDamage,
			// which also pushes dtm2. After the period ends, the overlay is hidden.
			if(dtm1 > Time.time ) {
				 if (dtm2 < Time.time && isDeathAct) {
					HideDamage();
					dtm2 = Time.time + 0.3f;
				}
				else if(dtm2 < Time.time && !isDeathAct){
					ShowDamage();
				}
			}
			else if(isDeathAct){
					HideDamage();
			}
		}
	}
	public void ShowDamage () {
				// Random.Range with ints excludes the upper bound. Health above 50 picks Death1 or
				// Death2, health from 10 to 50 picks Death2 to Death4, and health below 10 picks
				// Death4 to Death6.
				if(Global.HEALTH >50) {
					GameObject.Find("Death"+UnityEngine.Random.Range(1,3)).GetComponent<Image>().enabled =true;
				}
				else if(Global.HEALTH <=50 && Global.HEALTH >= 10){
					GameObject.Find("Death"+UnityEngine.Random.Range(2,5)).GetComponent<Image>().enabled =true;
				}
				else if(Global.HEALTH <10){
					GameObject.Find("Death"+UnityEngine.Random.Range(4,7)).GetComponent<Image>().enabled =true;
				}
				isDeathAct = true;
				dtm2 = Time.time + 0.3f;
	}
	
	public  void HideDamage () {
		// Clears all six images and resets isDeathAct only when at least one image is enabled.
		// Otherwise isDeathAct keeps its value.
		if(GameObject.Find("Death1").GetComponent<Image>().enabled || GameObject.Find("Death2").GetComponent<Image>().enabled || GameObject.Find("Death3").GetComponent<Image>().enabled || GameObject.Find("Death4").GetComponent<Image>().enabled || GameObject.Find("Death5").GetComponent<Image>().enabled || GameObject.Find("Death6").GetComponent<Image>().enabled) {
					GameObject.Find("Death1").GetComponent<Image>().enabled = false;
					GameObject.Find("Death2").GetComponent<Image>().enabled = false;
					GameObject.Find("Death3").GetComponent<Image>().enabled = false;
					GameObject.Find("Death4").GetComponent<Image>().enabled = false;
					GameObject.Find("Death5").GetComponent<Image>().enabled = false;
					GameObject.Find("Death6").GetComponent<Image>().enabled = false;
					isDeathAct = false;
		}

	}
}

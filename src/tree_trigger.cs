/*
 * Handles what the player's trigger touches. A tree with a cost shows the chop button, btnGetTree
 * starts a two-second axe animation, and Update then adds the cost to Global.TREE and removes the
 * tree. Touching the object named hel ends the level, and objects touched in the first two seconds
 * of play are removed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class tree_trigger : MonoBehaviour {

	
	public GameObject btn_hatchet2;
	public GameObject tree,axe;
	public int max_tree=250;
	public int cost;
	
	float anim_time;
	bool axe_play;
	bool isGunShow;
	btn_main bt;
	MsgSys msgS;
	levels lv;
	
	
	void Start ()
	{
		bt=FindObjectOfType<btn_main>();
		msgS=FindObjectOfType<MsgSys>();
		lv=FindObjectOfType<levels>();
	}
	
	void Update()
	{
		// Runs once when the timer set by btnGetTree expires; the gun comes back only if
		// btnGetTree hid it.
		if(anim_time<=Time.time && axe_play)
		{
			
			Global.TREE+=cost;
			Destroy(GameObject.Find(tree.transform.parent.name));
			btn_hatchet2.SetActive(false);
			axe_play=false;
			GameObject.Find("Main Camera").GetComponent<Animation>().Stop();
			if(isGunShow){ bt.ShowGun(); }
			isGunShow=false;
			axe.SetActive(false);
		}
		if(anim_time>Time.time)
		{
		GameObject.Find("Main Camera").GetComponent<Animation>().Play("axe");
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		
		if(other.gameObject.name=="hel")
		{
			msgS.HideDamage();
			if(msgS.isMsgShow[16] && msgS.MsgTm[16]<Time.time){ msgS.isMsgShow[16]=false; }
			
			if(Global.level==Global.AllowLevel){ Global.AllowLevel++;}
			if(FindObjectOfType<BuildManager>().enabled) { bt.ShowBuild(); } //hide constructor
			if(bt.gun1.activeSelf || bt.gun2.activeSelf) { bt.ShowGun(); }
			if(bt.pan_fishing.activeSelf){bt.ShowFishing();}
			FindObjectOfType<FPSInputControllerMobile>().enabled=false;
			lv.ResetGP();
			Global.isPlaying=false;
			
		}
		else if(!axe_play)
		{
			cost=0;
			// An object without a decor component throws here and the error is swallowed, leaving
			// cost at 0 and the button hidden.
			try{cost=other.gameObject.GetComponent<decor>().tree_cost;tree=other.gameObject;	}catch{}
			if(cost!=0)
			{btn_hatchet2.SetActive(true);}
			else{btn_hatchet2.SetActive(false);}
		}
		if(Time.time<lv.playtime+2){
		if(other.gameObject.tag=="noshoot" || other.gameObject.tag=="decor")
		{
			if(other.gameObject.tag=="noshoot"){Destroy(GameObject.Find(other.gameObject.transform.parent.name));}
			else{Destroy(GameObject.Find(other.gameObject.name));}
			btn_hatchet2.SetActive(false);
		}
		}
	}
	
	void OnTriggerExit(Collider other) {

		btn_hatchet2.SetActive(false);
	}
	
	public void btnGetTree()
	{

		// The total must stay below max_tree: with TREE at 240 and a cost of 10, 250 is not below
		// 250, so chopping is refused.
		if(cost>0 && Global.TREE+cost<max_tree)
		{
			
			if(bt.gun1.activeSelf||bt.gun2.activeSelf){ bt.ShowGun();isGunShow=true; }
			axe.SetActive(true);
			GameObject.Find("Main Camera").GetComponent<Animation>().Play("axe");
			anim_time=Time.time+2;
			axe_play=true;
		}
		else{if(Global.TREE+cost>=max_tree && msgS.isMsgShow[17] && msgS.MsgTm[17]<Time.time){ msgS.isMsgShow[17]=false; }
		}
	}
}

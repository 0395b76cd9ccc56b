/*
 * Keeps a window of spawned enemies and decorations around the object this script is on. Each
 * frame, Update measures how far the object has moved since the last rebuild (x0, z0). When the
 * object comes within 150 units of any edge of the x1..x2 by z1..z2 window, Update shifts the
 * window, queues the newly exposed strips through InitiateObj, and destroys tagged objects left
 * behind. One second later the queued strips are filled by StandObject or StandObject2, which
 * clone prototypes tagged "enemy_par" and "dec_par" onto the height found by GetHeight. Set and
 * GetPlane keep nine tiles named Plane to Plane9 in a 3×3 grid around the tile under the object.
 * Awake must find levels before Set runs, and PreInit must run before the window is used.
 */
using UnityEngine;

public class GameSpace4 : MonoBehaviour {
	private bool isWater = false;
	private bool isGround = false;
	private bool isResLoaded = false;
	/// <summary>
	/// dx and dz hold the displacement since the last rebuild; x0 and z0 hold the position where
	/// that rebuild happened.
	/// </summary>
	private	float x2, dx, dz, x0, z0;
	/// <summary>
	/// Per-call spawn limits passed as numline: k for enemies, s for decorations.
	/// </summary>
	public int k, s;
	
	private float radius;
	/// <summary>
	/// x11 is half the window width. PreInit sets it to 190, so every full window is 380 units
	/// wide.
	/// </summary>
	private float x11, z1, z2, koef_empt;
	/// <summary>
	/// TerrY is the output of GetHeight: -1000 means no ray hit, and -10000 means the highest hit
	/// was on layer 17 or 8. inty is the starting height for the next Instantiate.
	/// </summary>
	private float inty = 0, TerrY = 0;
	private bool isPlane = true;
	float xp0, zp0;
	
	/// <summary>
	/// Bounds saved before a rebuild, so the window can end as the old window shifted by (dx, dz).
	/// </summary>
	float old_x1, old_x2, old_z1, old_z2;
	private float x1 = -190f;
	
	int progr = 5;
	/// <summary>
	/// Spacing between tile centres in the 3×3 grid.
	/// </summary>
	float width = 140f;
	private GameObject[] objs;
	private bool startset = false;
	private bool t1 = false;
	float h;
	int set;

	public float ltime;

	string curr_plane="Plane";

	/// <summary>
	/// Two queued spawn windows, t1 and t2, plus t3 for swapping and restoring. A slot counts as
	/// empty while its x1 field is exactly 0.
	/// </summary>
	float t1x1, t1x2, t1z1, t1z2,t1num;
	float t2x1, t2x2, t2z1, t2z2,t2num;
	float t3x1, t3x2, t3z1, t3z2;

	levels lvl;

	/// <summary>
	/// Object caps: index 0 for enemies, index 1 for decorations.
	/// </summary>
	int[] all_obj_cnt;
	float sq1, sq2;
	int obj_cnt;

	void Start () {
		all_obj_cnt=new int[2];

		// At graphics level 0 the spawn limits are fixed at 5. Otherwise k and s keep their
		// current values and only the caps are loaded.
		if (Global.GRAF1 == 0) {
			s=5;
			k=5;
		} else {
			LoadObjCnt();
		}
	}
	
	/// <summary>
	/// Awake runs before Start, so lvl is found before any Set call reaches DistCheck.
	/// </summary>
	void Awake () {
		lvl = FindObjectOfType<levels> ();
	}
	
	public void PreInit () {
		if (isPlane) {
			Set(1);
		}
		
		LoadRes ();
		GetHeight(transform.position.x,transform.position.z);
		// With x1 = -190, the window becomes -190..190 on both axes.
		x2 = -x1;
		x11 = x2;
		z1 = x1;
		z2 = x2;
	}
	
	/// <summary>
	/// Puts one copy of every prefab under Prefabs/Env and Prefabs/Enemy at y = -1000, with one
	/// random yaw shared by all. isResLoaded stops a second load and also enables the window logic
	/// in Update.
	/// </summary>
	void LoadRes () {	
		if (!isResLoaded) {	
			Quaternion quat0 = Quaternion.identity;
			quat0.eulerAngles = new Vector3 (0, Random.Range (0, 360), 0);
			Object [] Environment = Resources.LoadAll ("Prefabs/Env");
			
			foreach (Object Cr1 in Environment) {
				Instantiate (Resources.Load ("Prefabs/Env/" + Cr1.name) as GameObject, new Vector3 (-100f, -1000, 100), quat0);
			}
			
			Object [] Enemy = Resources.LoadAll ("Prefabs/Enemy");
			
			foreach (Object Cr1 in Enemy) {
				Instantiate (Resources.Load ("Prefabs/Enemy/" + Cr1.name) as GameObject, new Vector3 (-100f, -1000, 100), quat0);
			}
			isResLoaded = true;
		}
	}
	
	public void Set (int num){	
		h = GameObject.Find ("Plane").transform.position.y;
		xp0 = GameObject.Find ("Plane").transform.position.x;
		zp0 = GameObject.Find ("Plane").transform.position.z;

		// Centre tile plus the eight neighbours at ±width, passed to lvl.DistCheck. For example,
		// with Plane at (0, h, 0), vec[1] is (140, h, 140).
		Vector3 [] vec=new Vector3[9];
			vec [0] = new Vector3 (xp0 + width, h, zp0);
			vec [1] = new Vector3 (xp0 + width, h, zp0 + width);
			vec [2] = new Vector3 (xp0, h, zp0 + width);
			vec [3] = new Vector3 (xp0 - width, h, zp0 + width);
			vec [4] = new Vector3 (xp0 - width, h, zp0);
			vec [5] = new Vector3 (xp0 - width, h, zp0 - width);
			vec [6] = new Vector3 (xp0, h, zp0 - width);
			vec [7] = new Vector3 (xp0 + width, h, zp0 - width);
			vec [8] = new Vector3 (xp0, h, zp0);

		lvl.DistCheck (vec);

		// Only num == 1 moves the tiles. Plane2 to Plane9 go around Plane counterclockwise,
		// starting at +x.
		if (num == 1) {
			GameObject.Find ("Plane").transform.position = new Vector3 (xp0, h, zp0);
			GameObject.Find ("Plane2").transform.position = new Vector3 (xp0 + width, h, zp0);
			GameObject.Find ("Plane3").transform.position = new Vector3 (xp0 + width, h, zp0 + width);
			GameObject.Find ("Plane4").transform.position = new Vector3 (xp0, h, zp0 + width);
			GameObject.Find ("Plane5").transform.position = new Vector3 (xp0 - width, h, zp0 + width);
			GameObject.Find ("Plane6").transform.position = new Vector3 (xp0 - width, h, zp0);
			GameObject.Find ("Plane7").transform.position = new Vector3 (xp0 - width, h, zp0 - width);
			GameObject.Find ("Plane8").transform.position = new Vector3 (xp0, h, zp0 - width);
			GameObject.Find ("Plane9").transform.position = new Vector3 (xp0 + width, h, zp0 - width);
			set = num;
		}

		// Destroys decorations that have no ground under them, or whose highest hit is on layer 17
		// or 8.
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag("decor")) {         
			GetHeight(obj.transform.position.x,obj.transform.position.z);

			if (TerrY==-10000 || TerrY==-1000) {
				Destroy(obj);
			}
		}

	}

	void Update () {
		if (isPlane) {
			GetPlane();
		}

		// dx and dz are measured before the rebuild check, because the strips below are sized by
		// them.
		float x=transform.position.x;
		float z=transform.position.z;
		
		dx=x-x0;
		dz=z-z0;
		
		if (isResLoaded) {
			
			float x_plus= 150;
			
			// A rebuild sets ltime one second ahead. When that second passes, two InitiateObj
			// calls fill the strips queued during the rebuild, then ltime returns to 0.
			if(Time.time>ltime && ltime>0){
				InitiateObj(0);
				InitiateObj(0);
				
				ltime=0;
			}
			
			// The rebuild triggers within 150 of an edge. With the window at -190..190, x = 41
			// triggers it, because 41 > 190 - 150.
			if (x>x2-x_plus || z>z2-x_plus || x<x1+x_plus || z<z1+x_plus) {
				
				ltime=Time.time+1;

				old_x1=x1;
				old_x2=x2;

				old_z1=z1;
				old_z2=z2;
				
				// First strip: the band of x the object moved into, with z shifted by dz. For
				// example, with x2 = 190 and dx = 50, x1 becomes 190 and x2 becomes 240.
				if (dx>0) {
					x1=x2;
					x2+=dx;
				}
				else {
					x2=x1;
					x1+=dx;
				}
				
				z2+=dz;
				z1+=dz;
				
				// Mode 2 makes StandObject2 walk z in the outer loop. This strip uses it only when
				// the move is mostly toward -z.
				if (Mathf.Abs(dz)>Mathf.Abs(dx) && dz<0) {
					InitiateObj(2);
				}
				else {
					InitiateObj(0);
				}
				
				objs = GameObject.FindGameObjectsWithTag ("Enemy");
				
				for (int h=0;h<objs.Length;h++) {
					
					// With dx > 0, this removes objects more than a full window width behind the
					// new edge. For x2 = 240 that means x < -140. DestroyImmediate removes them at
					// once, so the searches that follow in this frame no longer return them.
					if (dx>0 && objs[h].transform.position.x<x2-2*x11) {
						DestroyImmediate(objs[h]);
						
					} else if(dx<0 && objs[h].transform.position.x>x1+2*x11){
						DestroyImmediate(objs[h]);
					}
				}
				
				objs = GameObject.FindGameObjectsWithTag ("decor");
				
				for (int h=0;h<objs.Length;h++) {
					
					if (dx>0 && objs[h].transform.position.x<x2-2*x11) {
						DestroyImmediate(objs[h]);
						
					} else if(dx<0 && objs[h].transform.position.x>x1+2*x11){
						DestroyImmediate(objs[h]);
					}
				}
				
				// Undoes the dz shift from 171, then sets z to the band the object moved into.
				z1-=dz;
				z2-=dz;
				if (dz>0) {
					z1=z2;
					z2+=dz;
				}
				else {
					z2=z1;
					z1+=dz;
				}				
				
				// The second strip spans the full 2*x11 in x, ending at the leading edge. With x2
				// = 240, x1 becomes -140.
				if (dx>0) {
					x1=x2-2*x11;
				}
				else {
					x2=x1+2*x11;
				}
				
				if (Mathf.Abs (dz)<Mathf.Abs (dx)) {
					InitiateObj(2);
				}
				else {
					InitiateObj(0);
				}
				
				objs = GameObject.FindGameObjectsWithTag ("Enemy");
				
				for (int i=0;i<objs.Length;i++) {
					
					if (dz>0 && objs[i].transform.position.z<z2-2*x11) {
						// Destroy is deferred until the end of the frame, so these objects can
						// still appear in tag searches later in this frame.
						Destroy(objs[i]);
						
					} else if(dz<0 && objs[i].transform.position.z>z1+2*x11){
						Destroy(objs[i]);
					}
				}
				
				objs = GameObject.FindGameObjectsWithTag ("decor");
				
				for (int i=0;i<objs.Length;i++) {
					
					if (dz>0 && objs[i].transform.position.z<z2-2*x11) {
						Destroy(objs[i]);
						
					} else if(dz<0 && objs[i].transform.position.z>z1+2*x11){
						Destroy(objs[i]);
					}
				}
				
				// Restores z to a full window width behind its leading edge.
				if (dz>0) {
					z1=z2-2*x11;
				} else {
					z2=z1+2*x11;
				}

				if (isWater) {
					// The water planes and ground2 are re-centred under the object once it is more
					// than 1000 units from water_top.
					if(Mathf.Sqrt((x-GameObject.Find("water_top").transform.position.x)*(x-GameObject.Find("water_top").transform.position.x)+   
					          	(z-GameObject.Find("water_top").transform.position.z)*(z-GameObject.Find("water_top").transform.position.z))>1000)
					{
						GameObject.Find("water_top").transform.position=new Vector3(x,GameObject.Find("water_top").transform.position.y,z);
						GameObject.Find("water_bottom").transform.position=new Vector3(x,GameObject.Find("water_bottom").transform.position.y,z);
						GameObject.Find("ground2").transform.position=new Vector3(x,GameObject.Find("ground2").transform.position.y,z);
					}
				}
				
				if (isGround) {
					// Without water, ground2 alone follows the object, with a 300-unit threshold.
					if(Mathf.Sqrt((x-GameObject.Find("ground2").transform.position.x)*(x-GameObject.Find("ground2").transform.position.x)+   
					          	(z-GameObject.Find("ground2").transform.position.z)*(z-GameObject.Find("ground2").transform.position.z))>300)
					{
						GameObject.Find("ground2").transform.position=new Vector3(x,GameObject.Find("ground2").transform.position.y,z);
					}
				}
				
				// The final window is the old window moved by (dx, dz), so its size never changes
				// between rebuilds.
				x1=old_x1+dx;
				x2=old_x2+dx;
				
				z1=old_z1+dz;
				z2=old_z2+dz;
				
				dx=0;
				dz=0;
				
				x0=transform.position.x;
				z0=transform.position.z;
				
				// All active enemy prototypes are demoted to enemy_rep, then two are picked at
				// random. The second search excludes the first pick, so two different prototypes
				// become enemy_par whenever at least two exist.
				GameObject[] PP = GameObject.FindGameObjectsWithTag ("enemy_par");
				
				for(int i=0;i<PP.Length;i++){
					
					PP[i].tag="enemy_rep";
					
				}
				
				GameObject[] PP1 = GameObject.FindGameObjectsWithTag ("enemy_rep");
				
				PP1[Random.Range(0,PP1.Length)].tag="enemy_par";
				
				GameObject[] PP2 = GameObject.FindGameObjectsWithTag ("enemy_rep");
				
				PP2[Random.Range(0,PP2.Length)].tag="enemy_par";
			}
		}
		
		//WATER
		if (isWater) {
			// Decorations are hidden while the diver is above a point 2.2 units below
			// water_bottom.
			if (GameObject.Find ("diver").transform.position.y > GameObject.Find ("water_bottom").transform.position.y - 2.2f) {
				objs = GameObject.FindGameObjectsWithTag("decor");
				
				for (int i=0;i<objs.Length;i++) {
					objs [i].GetComponent<Renderer> ().enabled = false;
				}
			} else {
				objs = GameObject.FindGameObjectsWithTag("decor");
				
				for (int i=0;i<objs.Length;i++) {
					objs [i].GetComponent<Renderer> ().enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Walks dxx-sized cells over the window, x in the outer loop, and spawns at most numline
	/// copies of obj. xroot is the cell count of a full window: (380/20)² = 361. With numline = 5,
	/// each cell spawns with chance 6/361.
	/// </summary>
	private void StandObject (int numline, GameObject obj, float minscale, float maxscale, float dxx) {
		int cnt = 0;
		Quaternion quat = Quaternion.identity;
		GameObject new_obj;
		float scaler;
		
		float xroot = 2 * x11 / dxx*(2 * x11 / dxx);
		if (startset) {
			numline/=progr;
			 xroot=-progr+xroot/progr;
		}
		for (float i=x1; i<x2; i+=dxx) {
			for (float j=z1; j<z2; j+=dxx) {				
				if (cnt < numline && Random.Range (0f, xroot) < numline+1) {					
					quat.eulerAngles = new Vector3 (obj.transform.eulerAngles.x, Random.Range (0, 360), obj.transform.eulerAngles.z);
					
					// The offset inside the cell is 10% to 90% of dxx. It is flipped by the sign
					// of dx or dz when that axis moved. The branch order avoids dividing by a zero
					// dx or dz.
					if (dz==0) {
						new_obj = Instantiate (obj, new Vector3 (i+ Random.Range(0.1f*dxx,dxx*0.9f),inty, j+ Random.Range(0.1f*dxx,dxx*0.9f)), quat) as GameObject;
					} else if(dx!=0){
						new_obj = Instantiate (obj, new Vector3 (i+ Random.Range(0.1f*dxx,dxx*0.9f)*Mathf.Abs(dx)/dx,inty, j+ Random.Range(0.1f*dxx,dxx*0.9f)*Mathf.Abs(dz)/dz), quat) as GameObject;	
					} else {
						new_obj = Instantiate (obj, new Vector3 (i+ Random.Range(0.1f*dxx,dxx*0.9f),inty, j+ Random.Range(0.1f*dxx,dxx*0.9f)*Mathf.Abs(dz)/dz), quat) as GameObject;
					}
					
					scaler= Random.Range (minscale, maxscale);
					new_obj.transform.localScale = new_obj.transform.localScale * scaler;
					
					// The copy is dropped onto the highest hit. Its height becomes inty, the
					// starting y for the next copy.
					GetHeight(new_obj.transform.position.x,new_obj.transform.position.z);
					inty=TerrY;
					
					new_obj.transform.position=new Vector3(new_obj.transform.position.x,TerrY, new_obj.transform.position.z);
					
					new_obj.name=obj.name+(int)new_obj.transform.position.x+""+(int)new_obj.transform.position.z;
					
					// Copies inherit the prototype's tag and are retagged, so later prototype
					// searches skip them.
					if (new_obj.tag=="dec_par") {
						new_obj.tag="decor";
					}
					
					if (new_obj.tag=="enemy_par") {
						new_obj.tag="Enemy";
					}
					
					cnt++;
					
					// Copies whose height is a GetHeight sentinel are destroyed. They still count
					// in obj_cnt.
					if (new_obj.transform.position.y==-10000 || new_obj.transform.position.y==-1000) {
						Destroy(new_obj);
					}
					obj_cnt++;
				}				
			}						
		}
		cnt = 0;
	}

	/// <summary>
	/// Same as StandObject, but z is walked in the outer loop. Nothing is spawned unless the z span
	/// exceeds one cell. Names use the unrounded coordinates.
	/// </summary>
	private void StandObject2 (int numline, GameObject obj, float minscale, float maxscale, float dxx) {
		int cnt = 0;
		Quaternion quat = Quaternion.identity;
		GameObject new_obj;
		float scaler;
		
		float xroot = 2 * x11 / dxx*(2 * x11 / dxx);
		if (startset) {
			numline/=progr;
			xroot=-progr+xroot/progr;
		}
		
		if ((z2-z1)>dxx) {
			for (float j=z1; j<z2; j+=dxx) {
				for (float i=x1; i<x2; i+=dxx) {					
					if (cnt < numline && Random.Range (0f, xroot) < numline+1) {						
						quat.eulerAngles = new Vector3 (obj.transform.eulerAngles.x, Random.Range (0, 360), obj.transform.eulerAngles.z);
						// Here the x offset stays positive only when dx is 0. The z offset is
						// signed only when both axes moved.
						if (dx==0) {
							new_obj = Instantiate (obj, new Vector3 (i+ Random.Range(0.1f*dxx,dxx*0.9f),inty, j+ Random.Range(0.1f*dxx,dxx*0.9f)), quat) as GameObject;	
						} else if (dz!=0){
							new_obj = Instantiate (obj, new Vector3 (i+ Random.Range(0.1f*dxx,dxx*0.9f)*Mathf.Abs(dx)/dx, inty, j+ Random.Range(0.1f*dxx,dxx*0.9f)*Mathf.Abs(dz)/dz), quat) as GameObject;	
						} else {
							new_obj = Instantiate (obj, new Vector3 (i+ Random.Range(0.1f*dxx,dxx*0.9f)*Mathf.Abs(dx)/dx, inty, j+ Random.Range(0.1f*dxx,dxx*0.9f)), quat) as GameObject;	
						}
						scaler= Random.Range (minscale, maxscale);
						new_obj.transform.localScale = new_obj.transform.localScale * scaler;
						
						GetHeight(new_obj.transform.position.x,new_obj.transform.position.z);
						inty=TerrY;
						
						new_obj.transform.position=new Vector3(new_obj.transform.position.x,TerrY, new_obj.transform.position.z);
						
						new_obj.name=obj.name+new_obj.transform.position.x+""+new_obj.transform.position.z;
						
						if (new_obj.tag=="dec_par") {
							new_obj.tag="decor";
						}
						
						if (new_obj.tag=="enemy_par") {
							new_obj.tag="Enemy";
						}
						
						cnt++;
						if (new_obj.transform.position.y==-10000 || new_obj.transform.position.y==-1000) {
							Destroy(new_obj);
						}
						
						obj_cnt++;
					}				
				}						
			}
		}
		cnt = 0;
	}
	
	 void GetPlane () {
		float x = transform.position.x;
		float z = transform.position.z;
		float y = transform.position.y;
		
		// Casts down from the object on layer 16 for up to 1000 units.
		Ray ray = new Ray (new Vector3(x,y,z), Vector3.down);
		RaycastHit hit;
		
		int layerMaskPlane = 1<<16;
		
		if (Physics.Raycast (ray, out hit, 1000, layerMaskPlane)) {
			// When the object is over another terrain tile, that tile and the current Plane swap
			// names through a temporary name. Set(1) then rebuilds the grid around the new Plane.
			// For example, stepping onto Plane3 makes that tile Plane, and the old centre becomes
			// Plane3.
			if (hit.collider.tag=="Terrain" && "Plane"!=hit.collider.name && hit.collider.name!="ground2") {
				
				GameObject.Find("Plane").transform.name="Plane_TEMP";
				curr_plane=hit.collider.name;
				GameObject.Find(hit.collider.name).transform.name="Plane";
				GameObject.Find("Plane_TEMP").transform.name=curr_plane;

				curr_plane="Plane";
				Set(1);

			}
		}	

	}
	
	 void GetHeight (float x,float z) {
		float y_pos = -1000;
		float y_pos_b = -1000;

		bool isBunker = false;
		// The ray starts at y = 500 and travels 1000, so hits below -500 are not found. The result
		// is stored in TerrY, not returned.
		Ray ray = new Ray (new Vector3(x,500,z), Vector3.down);
		RaycastHit hit;
		
		int layerMaskTerr = 1<<17;
		
		int layerMaskWater = 1<<8;
		int layerMask = 1<<16;
		int layerMaskTerr10 = 1<<15;
		
		if (Physics.Raycast (ray, out hit, 1000, layerMaskTerr)) {
			if (y_pos<hit.point.y) {
				y_pos_b = hit.point.y;
				y_pos= hit.point.y;

				isBunker=true;
			}
		}
		
		if (Physics.Raycast (ray, out hit, 1000, layerMaskWater)) {
			if (y_pos<hit.point.y) {
				y_pos_b = hit.point.y;
				y_pos= hit.point.y;

				isBunker=true;
			}
		}
		
		if (Physics.Raycast (ray, out hit, 1000, layerMask)) {
			if (y_pos<hit.point.y) {
				y_pos= hit.point.y;
			}
		}
		
		if (Physics.Raycast (ray, out hit, 1000, layerMaskTerr10)) {
			if (y_pos<hit.point.y) {
				y_pos= hit.point.y;
			}
		}
		
		// If a layer 17 or 8 hit is the highest, or ties with the highest, the spot is marked
		// -10000. Hits on layers 16 and 15 only raise the height.
		if (isBunker && y_pos_b==y_pos) {
			y_pos=-10000;
		}
		TerrY=y_pos;
	}

	/// <summary>
	/// Shifts every object with the given tag by (-dx, 0, -dz). The parameters hide the fields of
	/// the same names.
	/// </summary>
	void Normalize(string obj_name,float dx, float dz) {
		objs = GameObject.FindGameObjectsWithTag (obj_name);
		
		for (int g=0;g<objs.Length;g++) {
				objs[g].transform.position-=new Vector3(dx,0,dz);
		}
	}

	//STAND OBJ
	public void InitiateObj(int num) {
		float scalemin=1.5f;
		float scalemax=2f;
		
		float scalemin_m=1.5f;
		float scalemax_m=1.5f;

		// After the first 0.1 s, the current window is stored in the first free slot. If both
		// slots are full, it is not stored.
		if (Time.time>0.1f) {
			if (t1x1==0 && t2x1==0) {
				t1x1=x1;
				t1x2=x2;
				t1z1=z1;
				t1z2=z2;
				t1num=num;
			} else if (t2x1==0) {
					t2x1=x1;
					t2x2=x2;
					t2z1=z1;
					t2z2=z2;
					t2num=num;
				}
		}

		int cnt=0;
		
		// This branch runs only within half a second of a rebuild, so the two calls made during a
		// rebuild land here. After 0.1 s cnt stays 0, so they only queue windows and spawn
		// nothing.
		if (ltime>0.5f+Time.time && ltime>0)
		{
			GameObject[] enemy_protos = GameObject.FindGameObjectsWithTag ("enemy_par");

			if(Time.time<0.1f){
				cnt=enemy_protos.Length;
			}
			
			for(int j=0;j<cnt;j++){
				if (num==2) {
					StandObject2(k,enemy_protos[j],scalemin_m,scalemax_m,20);
				} else {
					StandObject(k,enemy_protos[j],scalemin_m,scalemax_m,20);	
				}
			}
			
			inty=0;
			
			GameObject[] decor_protos = GameObject.FindGameObjectsWithTag ("dec_par");
			
			if (Time.time<0.1f) {
				cnt=decor_protos.Length;
			}
			
			for(int j=0;j<cnt;j++){
				if (num==2) {
					StandObject2(s,decor_protos[j],scalemin,scalemax,20);
				} else {
					StandObject(s,decor_protos[j],scalemin,scalemax,20);
				}
			}
		} else 
		{
			int kk = k;
			int ss = s;

			// Swaps the slots so t1 holds the larger area, together with its mode. sq1 and sq2
			// keep the pre-swap areas.
			if (t1x1!=0)
			{
				sq1=Mathf.Abs(t1x2-t1x1)*Mathf.Abs(t1z2-t1z1);
				sq2=Mathf.Abs(t2x2-t2x1)*Mathf.Abs(t2z2-t2z1);

				if (sq2>sq1) {
					t3x1=t1x1;
					t3x2=t1x2;
					t3z1=t1z1;
					t3z2=t1z2;

					t1x1=t2x1;
					t1x2=t2x2;
					t1z1=t2z1;
					t1z2=t2z2;

					t2x1=t3x1;
					t2x2=t3x2;
					t2z1=t3z1;
					t2z2=t3z2;

					float t3num=t1num;
					t1num=t2num;
					t2num=t3num;
				}
			}
			
			// Spawns over the queued window, saving the live window in t3 and clearing the slot.
			// The two deferred calls therefore fill t1 and then t2.
			if (t1x1!=0) {
				t3x1=x1;
				t3x2=x2;
				t3z1=z1;
				t3z2=z2;
				
				x1=t1x1;
				x2=t1x2;
				z1=t1z1;
				z2=t1z2;
				
				num=(int)t1num;
				t1x1=0;
			} else if (t2x1!=0){
				t3x1=x1;
				t3x2=x2;
				t3z1=z1;
				t3z2=z2;
				
				x1=t2x1;
				x2=t2x2;
				z1=t2z1;
				z2=t2z2;
				
				num=(int)t2num;
				t2x1=0;
			}

			if (Time.time>5) {
				LoadObjCnt();

				kk = k;
				ss = s;

				// On the first deferred call, only t2 is still queued. Both branches set the cap
				// to current + (cap - current) × (larger area - smaller area) / larger area. For
				// example, with 4 enemies, a cap of 10 and areas 19000 and 2500, the cap becomes
				// 9. LoadObjCnt resets the caps on every call.
				if (t1x1==0 && t2x1!=0) {
					if (sq2>sq1) {
						all_obj_cnt[0]=(int)(GameObject.FindGameObjectsWithTag ("Enemy").Length+(all_obj_cnt[0]-GameObject.FindGameObjectsWithTag ("Enemy").Length)*(sq2-sq1)/sq2);
						all_obj_cnt[1]=(int)(GameObject.FindGameObjectsWithTag ("decor").Length+(all_obj_cnt[1]-GameObject.FindGameObjectsWithTag ("decor").Length)*(sq2-sq1)/sq2);
					} else {
						all_obj_cnt[0]=(int)(GameObject.FindGameObjectsWithTag ("Enemy").Length+(all_obj_cnt[0]-GameObject.FindGameObjectsWithTag ("Enemy").Length)*(sq1-sq2)/sq1);
						all_obj_cnt[1]=(int)(GameObject.FindGameObjectsWithTag ("decor").Length+(all_obj_cnt[1]-GameObject.FindGameObjectsWithTag ("decor").Length)*(sq1-sq2)/sq1);
					}
				}

				GameObject[] enemy_protos = GameObject.FindGameObjectsWithTag ("enemy_par");

				obj_cnt=GameObject.FindGameObjectsWithTag ("Enemy").Length;

				// Once the cap is reached, the limit is cut by integer division, so 5 becomes 1.
				// Decorations use 6 instead.
				if (obj_cnt>=all_obj_cnt[0]) {
					kk/=5;
				}
					
				for(int j=0;j<enemy_protos.Length;j++){
					if (num==2) {
						StandObject2(kk,enemy_protos[j],scalemin_m,scalemax_m,20);
					} else {
						StandObject(kk,enemy_protos[j],scalemin_m,scalemax_m,20);	
					}
				}
				
				obj_cnt=GameObject.FindGameObjectsWithTag ("decor").Length;
				
				GameObject[] decor_protos = GameObject.FindGameObjectsWithTag ("dec_par");
				
				if (obj_cnt>=all_obj_cnt[1]) {
					ss/=6;
				}
				
				for(int j=0;j<decor_protos.Length;j++){
					if (num==2) {
						StandObject2(ss,decor_protos[j],scalemin,scalemax,20);
					} else {
						StandObject(ss,decor_protos[j],scalemin,scalemax,20);	
					}
				}
			} else {
				GameObject[] enemy_protos = GameObject.FindGameObjectsWithTag ("enemy_par");

				for(int j=0;j<enemy_protos.Length;j++){
					if (num==2) {
						StandObject2(kk,enemy_protos[j],scalemin_m,scalemax_m,20);
					} else {
						StandObject(kk,enemy_protos[j],scalemin_m,scalemax_m,20);	
					}
				}
				
				inty=0;
				
				GameObject[] decor_protos = GameObject.FindGameObjectsWithTag ("dec_par");
				
				for(int j=0;j<decor_protos.Length;j++){
					if (num==2) {
						StandObject2(ss,decor_protos[j],scalemin,scalemax,20);
					} else {
						StandObject(ss,decor_protos[j],scalemin,scalemax,20);	
					}
				}
			}

			// Puts the live window back after spawning into a queued one.
			if (t3x1!=0) {
				x1=t3x1;
				x2=t3x2;
				z1=t3z1;
				z2=t3z2;
				t3x1=0;
			}
		}
	}

	public void LoadObjCnt() {
		if (all_obj_cnt==null) {
			all_obj_cnt=new int[2];
		}

		// Graphics levels 1 to 5 set the caps. Any other value leaves the array unchanged, which
		// is zeros when it was just created.
		switch (Global.GRAF1) {

			case 1: 
			all_obj_cnt[0]=5;
			all_obj_cnt[1]=10;
			break;

			case 2: 
			all_obj_cnt[0]=5;
			all_obj_cnt[1]=50;
			break;

			case 3: 
			all_obj_cnt[0]=10;
			all_obj_cnt[1]=200;
			break;

			case 4: 
			all_obj_cnt[0]=15;
			all_obj_cnt[1]=300;
			break;

			case 5: 
			all_obj_cnt[0]=20;
			all_obj_cnt[1]=500;
			break;
		}

	}
}

/*
 * Drives an animal AI on a CharacterController, each frame while its DamageManager hp is positive.
 * A frame countdown picks a random wander target and state and regains one hp when hurt. For
 * hostile animals it also switches to chase (5) or attack (3) when a raycast reaches the player
 * inside a 30-degree view cone. The state switch then plays animations and moves: 0 wanders, 1
 * idles, 2 walks to the player, 3 attacks and drains Global stats, 4 stands still, 5 runs at the
 * player. Finally the body is snapped onto the highest ground that GetHeight finds.
 */
using UnityEngine;


[RequireComponent(typeof(DamageManager))]
[RequireComponent(typeof(CharacterController))]
public class Enemy : MonoBehaviour
{
	public Transform Myself;

	public AudioClip[] footstepSound;

	public float Speed = 3;
	public float runSpeed = 3;
	
	/// <summary>
	/// Sight range for starting a chase (state 5); attack_distance is the range for attacking (state 3).
	/// </summary>
	private float sight_distance = 150;
	private float attack_distance = 4;
	
	private float dam_time = 0;
	private float fallvelocity = 0;

	public Vector3 targetPosition;
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Counted in frames, not seconds: it drops by one per Update, so a Random.Range(100,500) value
	/// lasts 100 to 499 frames.
	/// </summary>
	public int timethink = 0;
	
	private float dam = 20;
	/// <summary>
	/// Half-width in degrees of the view cone; the player is noticed only when the yaw difference
	/// is under this.
	/// </summary>
	private float alfa = 30;

	public int state = 0;

	public float GravityMult = 1;
	
	private CharacterController characterController;
	
	/// <summary>
	/// Holds the animation family last started ("run", "walk", "idle", "attack"), so each state can
	/// tell its first frame from later ones.
	/// </summary>
	private string cur_anim = string.Empty;
	public string WalkPose;
	public string RunPose;
	public string[] IdlePose;
	public string[] DeathPose;
	public string[] AttackPose;
	
	public bool isEnemy = false;
	public string EnemyType = string.Empty;
	public float Slip = 10;
		
	private Player pl;
	
	private Quaternion prev_quat = Quaternion.identity;
	private Vector3 prev_pos = Vector3.zero;
	private int prev_status = 0;
	private float chtime = 0;
	/// <summary>
	/// Time.time after which the next random pose variant may start; states set it one second
	/// ahead.
	/// </summary>
	private float anim_time = 0;
	/// <summary>
	/// Index of the current idle or attack pose; the idle logic reads it to choose bridging poses 5
	/// and 6.
	/// </summary>
	private int an_n = 0;

	private MouseLook mlook;
	private void Awake ()
	{
		characterController = GetComponent<CharacterController>();
		pl = FindObjectOfType<Player>();
		mlook = FindObjectOfType<MouseLook>();
		lvl = FindObjectOfType<levels>();
	}
	
	levels lvl;
	
	private void Update ()
	{
		if( GetComponent<DamageManager>().hp > 0 )
		{
			if(timethink <= 0 )
			{
				// Random wander point within ±200 on x and z; its y is replaced by the animal's
				// own height before turning.
				targetPosition = new Vector3 (Random.Range (-200, 200), 0, Random.Range (-200, 200));
				timethink = Random.Range(100,500);
				// The int Random.Range excludes its upper bound, so this yields only 0 (wander) or
				// 1 (idle) before detection may override it.
				state = Random.Range(0,2);
				// A hurt animal never idles: state 1 becomes 0 with cur_anim "run", and hp rises
				// by one per think cycle, not per frame.
				if (GetComponent<DamageManager>().hp < GetComponent<DamageManager>().hp0)
				{

					if( state == 1 )
					{
						state = 0;
					    cur_anim = "run";
					}
					if( state == 0 )
					{
					   cur_anim = "run";
					}
					GetComponent<DamageManager>().hp ++;
				}
				
				
		#region detection
				// Checked only on think cycles. The LookAt and angle restore read the yaw toward
				// the player without actually turning.
				if( isEnemy && !pl.isHome && mlook.isWalking && Global.isPlaying )
				{
					RaycastHit hit;
					Vector3 prev_angles;Vector3 look_angles;
					
					prev_angles = transform.eulerAngles;
					transform.LookAt(GameObject.Find("Player").transform.position);
					look_angles = transform.eulerAngles;
					transform.eulerAngles = prev_angles;
					
					// Example: facing 0° with the player at 350° gives DeltaAngle -10, inside the
					// 30° cone.
					if( Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, look_angles.y)) < alfa )
					{
						Vector3 v1 = transform.position;
						Vector3 v2 = GameObject.Find("Player").transform.position;
					
						// Counts only if the first collider hit within 150 units is tagged Player,
						// so a wall in between blocks detection; each animal type is further gated
						// by its Global flag.
						if(Physics.Raycast( v1, v2-v1,out hit, sight_distance)){
							
							if (hit.collider.gameObject.tag == "Player")//Player
							{
								switch(EnemyType)
								{
									case "bear":
										if( Global.isBearEnemy == 1 ){state = 5;}
									break;
									case "wolf":
										if( Global.isWolfEnemy == 1 ){state = 5;}
									break;
									case "boar":
										if( Global.isBoarEnemy == 1 ){state = 5;}
									break;
								}
							}
						}

						// Checked after the sight test, so a player within attack_distance ends in
						// attack (3) rather than chase (5).
						if(Physics.Raycast( v1, v2-v1,out hit, attack_distance))
						{
							if (hit.collider.gameObject.tag == "Player")//Player
							{
								switch(EnemyType)
								{
									case "bear":
										if( Global.isBearEnemy == 1 ){state = 3;}
									break;
									case "wolf":
										if( Global.isWolfEnemy == 1 ){state = 3;}
									break;
									case "boar":
										if( Global.isBoarEnemy == 1 ){state = 3;}
									break;
								}
							}
						}
					}
				}
		#endregion
			}
			else
				timethink--;
			
			// Runs every frame. Chase upgrades to attack within 4 units; attack keeps re-testing
			// and falls back to chase within 150 units or to idle when the player is not hit at
			// all.
			if( isEnemy && !pl.isHome )
			{
		#region attack
				RaycastHit hit;
				Vector3 v1 = transform.position;
				Vector3 v2 = GameObject.Find("Player").transform.position;
				if( state == 5 && Physics.Raycast( v1, v2-v1,out hit, attack_distance)){
					if (hit.collider.gameObject.tag == "Player")
						state = 3;
				}
				if( state == 3 )
				{
					if( Physics.Raycast( v1, v2-v1,out hit, attack_distance) && hit.collider.gameObject.tag == "Player" )//Player
						state = 3;
					else if( Physics.Raycast( v1, v2-v1,out hit, sight_distance) && hit.collider.gameObject.tag == "Player" )//Player
						state = 5;
					else
						state = 1;
				}
		#endregion
			}
			
			// prev_quat is saved before the turn below, so case 1 sees a changed rotation and
			// plays the walk pose while still turning.
			prev_pos = transform.position;
			prev_quat = transform.rotation;
			prev_status = state;
			
			// Flattening the target's y keeps LookRotation horizontal.
			targetPosition.y = transform.position.y;
			Quaternion look = Quaternion.LookRotation (  (targetPosition - transform.position).normalized  );
			// Turns gradually toward the wander target; states 2, 3 and 5 then override this with
			// LookAt.
			transform.rotation =  Quaternion.Lerp (transform.rotation, look, Time.deltaTime * 2);
			
			switch (state)
			{
			case 0:
					// The "run" flag from the damage branch only swaps the pose; movement still
					// uses Speed, not runSpeed.
					if( cur_anim == "run" )
						GetComponentInChildren<Animation>().Play(RunPose);
					else
					{		
						GetComponentInChildren<Animation>().Play(WalkPose);
						cur_anim = "walk";
					}

				Vector3 wndPoint = (targetPosition - transform.position).normalized;
				// Slip sets how fast moveDirection follows the wanted direction; larger values
				// steer more sharply.
				moveDirection = Vector3.Lerp(moveDirection ,wndPoint , Time.deltaTime * Slip);
				GetComponent<CharacterController>().Move (moveDirection * Speed * Time.deltaTime);
			break;
				
				
//************************************************************************			
			case 1:
			if( prev_quat != transform.rotation )
			{
				GetComponentInChildren<Animation>().Play(WalkPose);
			}
			else
			{
				if (cur_anim != "idle")
				{
				
				// On entering idle, poses 0, 1 and 6 play directly, while any other index first
				// crossfades through pose 5 and then queues the chosen pose.
				an_n = Random.Range(0,IdlePose.Length);
				if (an_n > 1 && an_n != 6 )
				{
				GetComponentInChildren<Animation>().CrossFade(IdlePose[5], 0.3f);
				GetComponentInChildren<Animation>().CrossFadeQueued(IdlePose[an_n]);
				}
				else
				{
				GetComponentInChildren<Animation>().CrossFade(IdlePose[an_n],0.3f);
				}		
				
				}
				else
				{
					// Once idle, a new random pose is picked each second. With seven poses, moving
					// from 2–5 to 0 or 1 goes through pose 6, and moving from 0 or 1 to 2, 3, 4 or
					// 6 goes through pose 5.
					if (anim_time < Time.time)
					{
						int n = Random.Range(0,IdlePose.Length);
						
						if (IdlePose.Length == 7 && (n == 0 || n == 1) && an_n > 1 && an_n != 6)
						{
							GetComponentInChildren<Animation>().CrossFade(IdlePose[6], 0.3f); an_n = 6;
						}
						else 
						if (IdlePose.Length == 7 && n > 1 && n != 5 && (an_n == 1 || an_n == 0))
						{
							GetComponentInChildren<Animation>().CrossFade(IdlePose[5], 0.3f); an_n = 5;
						}
						else
						{
						GetComponentInChildren<Animation>().CrossFade(IdlePose[n], 0.3f);	
						an_n = n;
						}
						anim_time = Time.time + 1;
					}
					
				}
			}
			// Always set, so the next idle frame takes the variant branch.
			cur_anim = "idle";
			break;
//************************************************************************			

			case 2:
		
			GetComponentInChildren<Animation>().CrossFade(WalkPose, 0.3f);
			cur_anim = "walk";
	
			transform.LookAt( GameObject.Find("Player").transform.position );
			Vector3 plp = (GameObject.Find("Player").transform.position - transform.position).normalized;
			moveDirection = Vector3.Lerp(moveDirection , plp , Time.deltaTime * Slip);
			GetComponent<CharacterController>().Move (moveDirection * Speed  * Time.deltaTime);
			break;
			
			
//************************************************************************			
			case 3:
			transform.LookAt( GameObject.Find("Player").transform.position );
			if (cur_anim != "attack")
			{
				// The first attack frame plays a random attack pose; after that a new one is
				// crossfaded each second.
				an_n = Random.Range(0,AttackPose.Length);
				GetComponentInChildren<Animation>().Play(AttackPose[an_n]);
			}
			else
			{
			if (anim_time < Time.time)
			{
				int n = Random.Range(0,AttackPose.Length);
				GetComponentInChildren<Animation>().CrossFade(AttackPose[n],0.3f);
				an_n = n;
				anim_time = Time.time + 1;
			}
			
			}
			cur_anim = "attack";
			
			// Damage lands at once on entering attack, because dam_time starts at 0, and then
			// every 3 seconds. HEALTH becomes the lower of COLD and HUNGRY; for example COLD 80
			// and HUNGRY 60 become 60 and 40, so HEALTH is 40.
			if( dam_time < Time.time )
			{
				GameObject.FindObjectOfType<MsgSys>().ShowDamage();
				GameObject.FindObjectOfType<MsgSys>().dtm1 = Time.time + 2;
				GameObject.FindObjectOfType<MsgSys>().attack_time = Time.time + 2;
				
				dam_time = Time.time + 3;
				Global.COLD -= dam;
				Global.HUNGRY -= dam;
				if(Global.COLD <= Global.HUNGRY)
					Global.HEALTH = Global.COLD;
				else
					Global.HEALTH = Global.HUNGRY;
			}
			break;
			
			
//************************************************************************			
			case 4:
				GetComponentInChildren<Animation>().Play(IdlePose[Random.Range(0, IdlePose.Length)]);
				moveDirection = Vector3.zero;
			break;
			
			// The first chase frame faces the player and starts running; a bear coming out of
			// attack crossfades AttackPose[5] instead. Movement waits one second, then runs at
			// Speed times runSpeed, e.g. 3 × 3 = 9 units per second.
			case 5:

			if (cur_anim != "run")
			{
				
				 transform.LookAt( GameObject.Find("Player").transform.position );
				if (cur_anim == "attack" && name.Substring(0,4) == "BEAR")
				{GetComponentInChildren<Animation>().CrossFade(AttackPose[5],0.3f);}
				else
					GetComponentInChildren<Animation>().Play(RunPose);
				
				cur_anim = "run";
				anim_time = Time.time + 1;
			}
			else
			{
				if (anim_time < Time.time)
				{
					 transform.LookAt( GameObject.Find("Player").transform.position );
										GetComponentInChildren<Animation>().Play(RunPose);

					Vector3 plp2 = ( GameObject.Find("Player").transform.position - transform.position).normalized;
					moveDirection = Vector3.Lerp(moveDirection ,plp2 , Time.deltaTime * Slip);
					GetComponent<CharacterController>().Move (moveDirection * Speed  * runSpeed * Time.deltaTime);
				}
			}
			break;
			}
			
		moveDirection.y = fallvelocity;
		}
		// Snaps to the ground every frame, even when dead; the parked prototypes (these three
		// tags) are left alone.
		if (tag != "enemy_par" && tag != "enemy_rep" && tag != "Untagged")
		transform.position = new Vector3(transform.position.x,GetHeight(transform.position.x,transform.position.z)+0.1f,transform.position.z);
	}
	
	/// <summary>
	/// Casts one ray down from y = 500 over 1000 units separately against layers 17, 8, 16 and 15
	/// and returns the highest hit y, or -1000 when none hits.
	/// </summary>
	public float GetHeight(float x, float z)
    {
        float height = -1000;
		float height2 = -1000;
		
		bool ter = false;
		
		Ray ray1 = new Ray(new Vector3(x, 500, z), Vector3.down);

		RaycastHit hit;
		
		int mask17 = 1 << 17;
		int mask8 = 1 << 8;
		int mask16 = 1 << 16;
		int mask15 = 1 << 15;
		if (Physics.Raycast(ray1,out hit, 1000f, mask17))
        {								
			if( height < hit.point.y ){height = hit.point.y;}			
		}				
		if (Physics.Raycast(ray1,out hit, 1000f, mask8))
        {								
			if( height < hit.point.y ){height = hit.point.y;}			
		}				
		if (Physics.Raycast(ray1,out hit, 1000f, mask16))
        {								
			if( height < hit.point.y ){height = hit.point.y;}			
		}		
		if (Physics.Raycast(ray1,out hit, 1000f, mask15))
        {								
			if( height < hit.point.y ){height = hit.point.y;}			
		}	
		return height;

	}
}

/*
 * Moves the object each frame while a key is held, at speed units per second scaled by frame time,
 * so the distance covered does not depend on frame rate.
 */
using UnityEngine;

// WASD - передвижение обьекта в пространстве.
public class WASD : MonoBehaviour {
    public float

speed = 5.0f; // Скорость


	void  Start (){
	}
	
	void  Update (){
		// d and a move along x, q and e along y, w and s along z; holding opposite keys cancels
		// out.
		if ( Input.GetKey("d") ){ transform.Translate(speed * Time.deltaTime, 0, 0);}
		if ( Input.GetKey("a") ){ transform.Translate(-speed * Time.deltaTime, 0, 0);}
		
		if ( Input.GetKey("e") ){ transform.Translate(0, -speed * Time.deltaTime, 0);}
		if ( Input.GetKey("q") ){ transform.Translate(0,  speed * Time.deltaTime, 0);}
		
		if ( Input.GetKey("s") ){ transform.Translate(0, 0, -speed * Time.deltaTime);}
		if ( Input.GetKey("w") ){ transform.Translate(0, 0,  speed * Time.deltaTime);}
	}
	
}

using UnityEngine;

public class testttt : MonoBehaviour {

	void Start () {
		print("asdfasdf");
	}
	
	// Update is called once per frame
	void Update () {
		
		// On Android the back button arrives as Escape.
		if (Input.GetKeyDown (KeyCode.Escape))
		{ Application.Quit(); }
	}
}

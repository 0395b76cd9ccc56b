/*
 * Each button sets Global.LANGUAGE (2 or 1), plays the check sound, then loads the menu scene.
 */
using UnityEngine;

public class language : MonoBehaviour {
	public AudioSource check;
	

	void Update () {
	
	}
	
	public void onEng () {
		Global.LANGUAGE = 2;
		check.Play();
		Application.LoadLevel("menu");
	}
	
	public void onRus () {
		Global.LANGUAGE = 1;
		check.Play();
		Application.LoadLevel("menu");
	}
}

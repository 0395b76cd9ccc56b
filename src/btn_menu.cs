/*
 * Looks up the scene's lng component once at start and keeps it.
 */
using UnityEngine;
	
public class btn_menu : MonoBehaviour {
	private lng ln;
	
	void Start () {
		ln = FindObjectOfType<lng>();
	}
	

}

/*
 * Loads the language scene when Global.LANGUAGE is 0, otherwise the menu.
 */
using UnityEngine;

public class start : MonoBehaviour 
{
    
    // Use this for initialization
    void Start ()
    {
        if(Global.LANGUAGE==0)  { Application.LoadLevel ("language"); }
		else{ Application.LoadLevel ("menu"); }
    }
}

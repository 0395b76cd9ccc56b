using UnityEngine;

public class MuzzleFlash : MonoBehaviour {
	
	private Light lightComp;
	public float Speed = 1;
	// Use this for initialization
	void Start () {
		lightComp = GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {
 		if( lightComp != null )
		{
			if( lightComp.intensity > 0 )
			{
				// Intensity falls by Speed per second: at 1 and Speed 1 it goes dark in about 0.95
				// s.
				lightComp.intensity -= Speed * Time.deltaTime;
			}
			// Below 0.05 it is zeroed to end the fade.
			if( lightComp.intensity < 0.05 )
			{
				lightComp.intensity = 0;
			}
		}
	}
}

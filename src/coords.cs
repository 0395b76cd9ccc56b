/*
 * Static table of spawn strips, where each Vector4 holds x range x..z and z range y..w on the
 * ground plane. Start must run before the other methods, because col stays null until then and
 * they would throw. GetCoords picks a random strip and a random point on it at a fixed height of
 * 0.33. GetEnemyCoords places an object there, and GetPlayerCoords always uses strip 0.
 */
using UnityEngine;
	
public static class coords  {
	
	public static int[, ,] c = null;
	public static Vector4[] col = null;

	public static void Start () {
		
		c = new int[100,1,1];
		
		// Only entries 0 to 28 are filled, and the rest stay zero vectors.
		col = new Vector4[100];

		col[0] = new Vector4(268,209-2,291,209);
		col[1] = new Vector4(268,217.2f,315,217.2f);
		col[2] = new Vector4(160,148,220,148);
		col[3] = new Vector4(208,157,218,157);
		col[4] = new Vector4(160,157,172,157);
		col[5] = new Vector4(160,173,173,173);
		col[6] = new Vector4(160,181.4f,173,181.4f);
		col[7] = new Vector4(160,208,173,208);
		col[8] = new Vector4(160,244.5f,195,244.5f);
		col[9] = new Vector4(160,253,195,253);
		col[10] = new Vector4(160,340,185,340);
		col[11] = new Vector4(198,325,220,325);
		col[11] = new Vector4(195,316,208,316);
		col[12] = new Vector4(220,289.8f,261,289.8f);
		col[13] = new Vector4(210,280,255,280);
		col[14] = new Vector4(210,253,258,253);
		col[15] = new Vector4(210,244.5f,258,244.5f);
		col[16] = new Vector4(210,217.2f,258,217.2f);
		col[17] = new Vector4(210,208.6f,258,208.6f);
		col[18] = new Vector4(210,181.4f,258,181.4f);
		col[19] = new Vector4(268,208.8f,317,208.8f);
		col[20] = new Vector4(268,244.5f,317,244.5f);
		col[21] = new Vector4(268,253,317,253);
		col[22] = new Vector4(268,268.8f,317,268.8f);
		col[23] = new Vector4(294.4f,268.6f,317,268.6f);
		col[24] = new Vector4(230,349,317,349);
		col[25] = new Vector4(329,268.6f,357.1f,268.6f);
		col[26] = new Vector4(329,268.6f,357.1f,268.6f);
		col[27] = new Vector4(329,241,357.1f,241);
		col[28] = new Vector4(329,232.7f,357.1f,232.7f); 
		
	}


	public static Vector3 GetCoords() {
		Vector3 c;
		// The integer Random.Range leaves out its maximum, so n runs from 0 to 28 and matches the
		// filled entries.
		int n = Random.Range(0, 29);
		// The bounds are cut to integers and the upper one is left out; for col[2] =
		// (160,148,220,148), x is 160 to 219, and z is 148 because min equals max.
		c.x = Random.Range(  (int)col[n].x, (int)col[n].z);
		c.y = 0.33f;
		c.z = Random.Range(  (int)col[n].y, (int)col[n].w);
		return(c);
	}
	
	public static void GetEnemyCoords(GameObject g) {
		g.transform.position = GetCoords();
	}

	public static Vector3 GetPlayerCoords() {
		Vector3 c;
		int n = 0;
		// For col[0] = (268,207,291,209), x is 268 to 290 and z is 207 or 208.
		c.x = Random.Range((int)col[n].x, (int)col[n].z);
		c.y = 0.33f;
		c.z = Random.Range((int)col[n].y, (int)col[n].w);
		return (c);
	}
	
}

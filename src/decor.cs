/*
 * Holds a per-object tree cost and a destroying flag, with no behaviour.
 */
using UnityEngine;
	
public class decor : MonoBehaviour {
	public int 		tree_cost;
	public bool		isdestroying;
	private int		max_tree = 150;


}

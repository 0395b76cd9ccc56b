/*
 * Declares an empty MonoBehaviour component holding only a private debug flag.
 */
using UnityEngine;

public class multigame_shooter : MonoBehaviour {

	bool debug;
}

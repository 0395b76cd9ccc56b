using UnityEngine;

/// <summary>
/// Opens the map window.
/// </summary>
public class wndmap : MonoBehaviour {
	public GameObject wnd;

	public void onShow () {
		wnd.SetActive(true);
	}
}

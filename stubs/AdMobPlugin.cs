// Stand-in for the ad plugin, which is not on this machine: it serves no ad and only keeps whether
// the banner shows.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour {
	public bool Shown;

	public void Show () {
		Shown = true;
	}
	public void Hide () {
		Shown = false;
	}
}

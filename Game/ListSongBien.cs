using UnityEngine;

/// <summary>
/// No behaviour; kept only as an attachable component.
/// </summary>
public class ListSongBien : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

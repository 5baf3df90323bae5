using UnityEngine;

public class DkTocDo : MonoBehaviour {
	public float Speed=0.2f;
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Accessor for Speed, which defaults to 0.2.
	/// </summary>
	public float getTocDo(){
		return Speed;
	}
	// Update is called once per frame
	void Update () {
	
	}
}

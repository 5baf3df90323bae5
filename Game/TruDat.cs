/*
 * Spawns a random Cot prefab at its own x and a random integer height once every TimeC unpaused
 * frames, redrawing TimeC between 50 and 149 after each spawn.
 */
using UnityEngine;
using System.Collections;

public class TruDat : MonoBehaviour {
	private int TimeC;
	public int Time_Min=50;
	public int Time_Max=150;
	private int Time_Count;
	public int Ymin=-6;
	public int Ymax=-3;
	public GameObject[] Cot;
	public ArrayList listTruDat;
	private ManagerG mana;		
	
	// Use this for initialization
	void Start () {
		// Starting at half of Time_Max spawns on the first unpaused frame if TimeC is 75 or less.
		Time_Count = Time_Max/2;
		TimeC = Random.Range (Time_Min, Time_Max);
		listTruDat = new ArrayList ();
		
		mana =GameObject.Find ("GameManager").GetComponent ("ManagerG") as ManagerG;
	}
	// Update is called once per frame
	void Update () {
		if (mana.Pause){			
			return;
		}
		if (Time_Count++ >= TimeC) {
			Spawn ();
			Time_Count=0;
			TimeC = Random.Range (Time_Min, Time_Max);
		}
	}

	private void Spawn(){
		int size = Cot.Length;
		int random = Random.Range (0, size);
		
		// With the default Ymin and Ymax, y is -6, -5 or -4, never -3.
		Instantiate (Cot [random], new Vector3 (transform.position.x, Random.Range (Ymin, Ymax), 0), transform.rotation);
	}
}

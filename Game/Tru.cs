/*
 * Spawns obstacles: after a random TimeFullStart seconds of unpaused play, it creates a random Cot
 * prefab at its own x and a random height once every TimeC frames.
 */
using UnityEngine;

public class Tru : MonoBehaviour {
	private int TimeC;
	public int Time_Min=50;
	public int Time_Max=150;
	private int Time_Count;
	public int Ymin=-6;
	public int Ymax=-3;
	public GameObject[] Cot;
	private ManagerG mana;		
	public float TimeStartMin;
	public float TimeStartMax;
	private float TimeCStart;
	private float TimeFullStart;
	private bool StartTru;
	
	// Use this for initialization
	void Start () {
		TimeFullStart=Random.Range(TimeStartMin, TimeStartMax);
		StartTru=false;
		// Starting at Time_Max/2 (75) spawns on the first active frame whenever TimeC is drawn at
		// 75 or less.
		Time_Count = Time_Max/2;
		TimeC = Random.Range (Time_Min, Time_Max);
		mana =GameObject.Find ("GameManager").GetComponent ("ManagerG") as ManagerG;

	}
	
	// Update is called once per frame
	void Update () {
		if (mana.Pause){
			// Resetting TimeCStart during pause makes the start delay count from unpausing.
			TimeCStart=Time.time;		
			return;
		}
		if(!StartTru){
			if((Time.time - TimeCStart) < TimeFullStart)
				return;
			StartTru=true;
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
		// Integer Random.Range excludes Ymax, so the defaults give y of -6, -5 or -4.
		Instantiate (Cot [random], new Vector3 (transform.position.x, Random.Range (Ymin, Ymax), 0), transform.rotation);
		
	}
}

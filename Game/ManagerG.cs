/*
 * Holds the shared pause flag and run score. The game starts paused, and AnDiem plays a sound and
 * adds a point. Each unpaused frame writes the score to both Diem and DiemBong texts. Start
 * creates HighScore as 0 if absent.
 */
using UnityEngine;

public class ManagerG : MonoBehaviour {
	public bool Pause;
	public float Score;
	public GameObject Diem;
	public  GameObject DiemB;
	public  AudioSource GhiDiem;
	public bool ModeHard;
	public float TimeCount=0.5f;
	private float time;
	// Use this for initialization
	public bool ad;
	void Start () {
		Pause = true;
		Score = 0;
		Diem = GameObject.Find ("Diem");
		DiemB = GameObject.Find ("DiemBong");

		if (!PlayerPrefs.HasKey ("HighScore")) {
		   PlayerPrefs.SetFloat("HighScore",0);
		}
		ModeHard = false;
	}
	public void AnDiem(){
		GhiDiem.Play ();
		Score++;
	}
	void Update () {
		if (Pause)
			return;
		if (Time.time - time >= TimeCount) {
			time = Time.time;
		}
		DiemB.guiText.text = "" + Score+"";
		Diem.guiText.text = "" + Score+"";
	}
}

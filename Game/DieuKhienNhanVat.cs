/*
 * Controls the player character: Jump gives an upward speed that UpdateJump decays each frame,
 * limited to CountFart jumps that refill on ground contact or through hoiRam. Each live frame,
 * CheckCham linecasts from the body to child marker points against the "Dat" layer to detect
 * ground and wall, and the daChamCa flag marks a fish hit. A wall or fish hit sets Die and
 * triggers the camera's "nvdie" animation. After that, Update slides the body left and restores
 * gravity later. Falling below y -10 pauses ManagerG and opens the DrawOver score panel.
 */
using UnityEngine;

public class DieuKhienNhanVat : MonoBehaviour {
	private float Speed;
	public float SpeedMax=0.4f;
	public float Speedf;
	private bool Nhay;
	private bool ChamDat;
	private bool CheckChamDat;
	private bool CheckNhay;
	private bool CheckChamTuong;
	private bool Die;
	private bool dieCa;
	private bool CheckCa;
	private Transform GOChamDat;
	private Transform GOChamDat2;
	private Transform GOChamTuong;
	private Transform GOCabay;
	private Animator anim;
	private GameObject Maincamera;
	public int fullFart=2;
	public int CountFart;
	private Vector2 movement; 
	private ManagerG manag; 
	private ControThaKhoi conthaKhoi;
	private float TimeRoi;
	public float ThoiGianRoi=3;
	private float SpeedDie=0.05f;
	public  AudioSource[] audio;
	public AudioSource hitaudio;
	public AudioSource hitcaaudio;
	public AudioSource HoiRam;

	// Use this for initialization
	void Start () {
		Speed = 0;
		GOChamDat = transform.Find ("CheckChamDat");
		GOChamDat2 = transform.Find ("CheckChamDat2");
		GOChamTuong = transform.Find ("CheckChamTuong");
		GOCabay = transform.Find ("CheckCaBay");
		Maincamera = GameObject.Find ("Main Camera");
		ChamDat = false;
		CheckChamDat = false;
		CheckNhay = false;
		anim = GetComponent<Animator> ();
		Die = false;
		CountFart = fullFart;
		manag = GameObject.Find ("GameManager").GetComponent ("ManagerG")as ManagerG;
		conthaKhoi = GameObject.Find ("Khoi").GetComponent ("ControThaKhoi") as ControThaKhoi;
		dieCa = false;
		over=GameObject.Find ("GameManager").GetComponent ("DrawOver") as DrawOver;

		admob =GameObject.Find("admob").GetComponent ("AdMobPlugin") as AdMobPlugin;
		admob.Hide ();
	}
	public void hoiRam(){
		CountFart =fullFart;
	}
	void playaudio(){
		int size=audio.Length;
		audio [Random.Range (0, size)].Play ();
	}
	void UpdateJump(){
		// Speed is upward units per second and drops by Speedf each frame, for example 0.4 with
		// Speedf 0.1 gives 0.3, 0.2, 0.1, then clamps at 0.
		Speed = Speed - Speedf;
		if (Speed <= 0) {
			Speed=0;
		}
		transform.Translate (Vector3.up * Speed * Time.deltaTime);
	}
	void UpdateTrongLuc(){
		
	}
	public void Jump(){
		// A jump is ignored while paused, after death, or once every charge is spent.
		if (manag.Pause==true || Die)
			return;
		if (CountFart <= 0)
			return;
		playaudio ();
		conthaKhoi.ThaRam ();
		// Clearing the velocity lets each jump start from rest instead of fighting the fall speed
		// gravity has built up.
		rigidbody2D.velocity = new Vector2 (0, 0);		
		Speed = SpeedMax;
		CountFart--;
    }
	public void daChamCa(){
		CheckCa=true;
	}
	void CheckCham(){
		// The mask 1<<layer hits only the "Dat" layer, and the second foot marker is tried only
		// when the first misses.
		ChamDat = Physics2D.Linecast (transform.position, GOChamDat.position,1<<LayerMask.NameToLayer("Dat"));
		if (!ChamDat)
			ChamDat = Physics2D.Linecast (transform.position, GOChamDat2.position,1<<LayerMask.NameToLayer("Dat"));

			if (ChamDat) {
				conthaKhoi.ThaKhoi ();
				if (!gameObject.audio.isPlaying)
					gameObject.audio.Play ();
				CountFart = fullFart;
			} else {
				gameObject.audio.Pause ();
			}
		CheckChamTuong = Physics2D.Linecast (transform.position, GOChamTuong.position,1<<LayerMask.NameToLayer("Dat"));
		// A fish hit wins over a wall hit, and a wall hit wins over ground contact.
		if (CheckCa) {
			anim.SetTrigger ("Chay");
			hitcaaudio.Play ();
			conthaKhoi.ThaMau ();
			// Die is set after the check, so the camera trigger fires only on the first fatal
			// frame.
			if (Die == false)
				Maincamera.GetComponent<Animator> ().SetTrigger ("nvdie");
			Die=true;
		} else if (CheckChamTuong) {
			conthaKhoi.ThaMau ();
			Stop ();
			anim.SetTrigger ("Die");
			if(!hitaudio.isPlaying)
				hitaudio.Play ();
			if (Die == false)
				Maincamera.GetComponent<Animator> ().SetTrigger ("nvdie");
			Die=true;
			// The wall-hit time starts the ThoiGianRoi delay before gravity returns in Update.
			TimeRoi=Time.time;
		} else if (ChamDat) {
			// CheckChamDat is set only after leaving the ground, so DanhRam plays once per landing
			// rather than every grounded frame.
			if (CheckChamDat) {
				anim.SetTrigger ("DanhRam");
				CheckChamDat = false;
				if(!HoiRam.isPlaying)
					HoiRam.Play ();
			}
			CheckNhay = true;
			
			
			Debug.Log ("cham");
		} else if (CheckNhay) {
			anim.SetTrigger ("Chay");
			gameObject.audio.Stop ();
			CheckNhay = false;
			CheckChamDat = true;
		}
	}
	void Stop(){
		rigidbody2D.gravityScale = 0;
	}

	DrawOver over;
	private GameObject[] Calist;
	public AdMobPlugin admob;
	void Update () {
		// This runs before the pause check so falling out of view always ends the run, and
		// TinhdiemOn ignores repeat calls.
		if (transform.position.y <= -10) {
			manag.Pause=true;
			over.TinhdiemOn();
		}
		if (dieCa) {
			admob.Show ();
			return;
		}
		if (manag.Pause)
			return;
		if (!Die)
			anim.SetTrigger ("dung");
		if (Die) {
			admob.Show ();
			renderer.sortingLayerName="Bien";
			collider2D.enabled=false;
			transform.Translate (-SpeedDie, 0, 0);
			// Stop zeroed gravity, so a wall hit at 10 s with ThoiGianRoi 3 leaves the body
			// drifting until 13 s and then falling at scale 1.5.
			if(Time.time- TimeRoi >=ThoiGianRoi)
				rigidbody2D.gravityScale=1.5f;
			return;
		}
		if (CheckChamTuong) {
			return;
		}
		CheckCham();
		UpdateJump ();
		UpdateTrongLuc ();
	}
}

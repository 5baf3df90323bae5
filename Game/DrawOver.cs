/*
 * Shows the game-over panel. TinhdiemOn reads the stored HighScore, takes the run score from
 * ManagerG, saves it if higher and sets the panel's target height to mid-screen. Update eases the
 * panel toward that target, then counts the shown score up with a sound and finally raises the
 * shown best. OnGUI draws the panel, both numbers and a replay button that reloads scene 0.
 */
using UnityEngine;

public class DrawOver : MonoBehaviour {
	
	public Font fontChu;
	private GUIStyle Style;
	private GUIStyle StyleDiem;
	private GUIStyle StyleDiemBong;
	
	
	public Texture Nen;
	public Texture2D NutChoiLai;
	public Texture2D NutChoiLaiNhap;
	private GUIContent SNutChoiLai;
	private Vector2 ToaDo;
	private Vector2 ToaDoToi;
	private Vector2 ToaDoDiem;
	private Vector2 ToaDoDiemToi;
	
	
	public float Diem;
	public float Hdiem;
	public float DiemCaoNhat;
	public float time;
	public float time2;
	
	private bool TinhDiem;
	private bool bDiem;
	private ManagerG mana;
	private int Count;
	private int Countfull=5;


	// Use this for initialization
	void Start () {
		// The panel starts 1000 pixels above the screen and stays there until TinhdiemOn moves its
		// target.
		ToaDo=new Vector2(Screen.width/2 -Nen.width/2, -1000);
		ToaDoDiem=new Vector2(30, Screen.height-100);
		Style=new GUIStyle();
		Style.fontSize=45;
		Style.normal.textColor=Color.yellow;
		StyleDiem=new GUIStyle();
		StyleDiem.fontSize=45;
		StyleDiem.normal.textColor=Color.blue;
		SNutChoiLai=new GUIContent();		
		SNutChoiLai.image=NutChoiLai;
		
		
		ToaDoToi=new Vector2(ToaDo.x, ToaDo.y);
		Tinhdiemoff ();
		time2 = 0;
		
		mana =GameObject.Find ("GameManager").GetComponent ("ManagerG") as ManagerG;
	}
	// Update is called once per frame
	void Update () {
		// Each frame covers a third of the remaining gap, for example from -1000 toward 100 the
		// first step lands near -633.
		ToaDo.y += (ToaDoToi.y - ToaDo.y)/3;
		if(bDiem){
			// Counters are frame counts, so time values 0 to 30 return and the count-up starts on
			// the 32nd frame.
			if(time++ <=30)
				return;
			if(Hdiem < Diem){
				// Count 0 to 4 returns, so Hdiem rises one point every sixth frame.
				if (Count++ < Countfull)
					return;
				Count=0;
				mana.GhiDiem.Play ();
				Hdiem++;
				
			} else {
				if(time2++ <=30)
					return;
				// DiemCaoNhat still holds the previous best, so a new record shows only after the
				// count-up and another 31-frame wait.
				if(Diem > DiemCaoNhat){
					mana.GhiDiem.Play ();
					DiemCaoNhat=Diem;
				}
			}
		}

	}
	public void TinhdiemOn(){
		// Guards against repeat calls, so the high score is read and saved once per run.
		if (bDiem)
			return;
		bDiem=true;
		DiemCaoNhat = PlayerPrefs.GetFloat ("HighScore");
		Diem = mana.Score;
		if ( Diem > DiemCaoNhat){
			PlayerPrefs.SetFloat("HighScore",Diem);
		}
		ToaDoToi.y = Screen.height / 2 - Nen.height/2;
	}
	public void Tinhdiemoff(){
		ToaDoToi.y = -1000;
		Hdiem = 0;
	}
	void OnGUI(){
		GUI.DrawTexture(new Rect(ToaDo.x, ToaDo.y, Nen.width, Nen.height), Nen);
		GUI.skin.font = fontChu;
		GUI.Label(new Rect(ToaDo.x + 187, ToaDo.y + 116, 317, 49), "" + Hdiem, Style);
		GUI.Label(new Rect(ToaDo.x + 187, ToaDo.y + 208, 317, 60), "" + DiemCaoNhat, Style);
		//Hien thi nut song lai
		GUI.backgroundColor=new Color(0,0,0,0);
		GUI.skin.button.hover.background=NutChoiLaiNhap;
		if( GUI.Button(new Rect(ToaDo.x+300, ToaDo.y+309, NutChoiLai.width/2, NutChoiLai.height/2), SNutChoiLai)){
			Application.LoadLevel(0);
		}
	}

}

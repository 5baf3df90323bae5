/*
 * Draws the Nen texture at its own pixel size with its top-left corner at ToaDo whenever Draw runs
 * during a GUI pass.
 */
using UnityEngine;

public class ControlTinhDiemC {
	
	
	public Texture Nen;
	public Font fontChu;
	
	
	public Vector2 ToaDo=new Vector2();
	
	public ControlTinhDiemC()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	private void DrawText(Rect Khung, string Text){
		GUI.skin.font = fontChu;
	}
	
	public void Draw() {
		GUI.DrawTexture(new Rect(ToaDo.x, ToaDo.y, Nen.width, Nen.height), Nen);
		
	}
}

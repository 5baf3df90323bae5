using UnityEngine;

/// <summary>
/// Effects on the object "Khoi": the fart puff on each jump, the dust while running on the ground and
/// the blood on a death.
/// </summary>
public class ControThaKhoi : MonoBehaviour {
	public ParticleSystem Ram;
	public ParticleSystem Khoi;
	public ParticleSystem Mau;

	public void ThaRam(){
		Ram.Play ();
	}
	public void ThaKhoi(){
		Khoi.Play ();
	}
	public void ThaMau(){
		Mau.Play ();
	}
}

/*
 * Pauses time and mutes the mixer at -80 dB while active. When disabled, it restores the volumes
 * that PlayerPrefs held at the moment the pause opened.
 */
using UnityEngine;

public class PauseySonido : MonoBehaviour {
	
	public UnityEngine.Audio.AudioMixer mezcladorMaster;
	private float varEf;
	private float varMu;


	public void OnEnable(){
		Time.timeScale = 0f;
		// PlayerPrefs keys differ in case from the mixer's exposed parameters ("efectosVolumen"
		// against "EfectosVolumen"), and both spellings must match exactly.
		varMu = PlayerPrefs.GetFloat("MusicaVolumen");
		varEf = PlayerPrefs.GetFloat("efectosVolumen");
		mezcladorMaster.SetFloat("EfectosVolumen",-80.0f);
		mezcladorMaster.SetFloat("MusicaVolumen", -80.0f);
	
	}
	public void OnDisable(){
		Time.timeScale = 1f;
		mezcladorMaster.SetFloat("EfectosVolumen",varEf);
		mezcladorMaster.SetFloat("MusicaVolumen", varMu);
	}
	public void Apagar(){
		gameObject.SetActive(false);
	}

}

/*
 * At startup, loads the saved effects and music volumes from PlayerPrefs into the master mixer; a
 * missing key reads as 0.
 */
using UnityEngine;
using UnityEngine.Audio;

public class CargaInicialValores : MonoBehaviour
{
	public AudioMixer mezcladorMaster;
	
	void Start ()
	{
		mezcladorMaster.SetFloat("EfectosVolumen", PlayerPrefs.GetFloat("efectosVolumen"));
		mezcladorMaster.SetFloat("MusicaVolumen", PlayerPrefs.GetFloat("MusicaVolumen"));
	}
}

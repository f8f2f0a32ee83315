/*
 * Sets the two exposed mixer volumes from UI setters. While the component is enabled, both are
 * muted to -80; on disable, the last values passed through the setters are restored.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class MezcladorSonido : MonoBehaviour
{
	public AudioMixer mezcladorMaster;
	private PanelConfig valoresIniciales;
	private float varMusica;
	private float varEf;

	void Start ()
	{
		valoresIniciales = GetComponent<PanelConfig>();
	}

	public void SetEfectosVolumen(float efectosVolumen)
	{
		// Squares the input and scales it by -0.0125, so 40 becomes -20 and 80 becomes -80.
		// Because of the squaring, the sign of the input is lost.
		efectosVolumen = efectosVolumen * efectosVolumen * -0.0125f;
		mezcladorMaster.SetFloat("EfectosVolumen", efectosVolumen);
		varEf = efectosVolumen;
	}

	public void SetMusicaVolumen(float musicaVolumen)
	{
		musicaVolumen = musicaVolumen * musicaVolumen * -0.0125f;
		mezcladorMaster.SetFloat("MusicaVolumen", musicaVolumen);
		varMusica = musicaVolumen;
	}

	public void OnEnable()
	{

			mezcladorMaster.SetFloat("EfectosVolumen", -80);
			mezcladorMaster.SetFloat("MusicaVolumen", -80);
	}

	public void OnDisable()
	{
			// If neither setter has run, the stored values are still 0.
			mezcladorMaster.SetFloat("EfectosVolumen", varEf);
			mezcladorMaster.SetFloat("MusicaVolumen", varMusica);
	}
}

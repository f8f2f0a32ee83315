/*
 * Loads and saves the music and effects slider positions through PlayerPrefs, using a quadratic
 * mapping between slider value and stored value. A slider at -40 is saved as (-40)²×-0.0125 = -20,
 * and loading -20 gives -√|−20×80| = -40. The conversion round-trips only for slider values of
 * zero or below. Settings are saved when the panel is closed and when the game quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelConfig : MonoBehaviour {

	public RectTransform panelConfig;
	public Slider volumenMusica;
	public Slider volumenFX;

	private void LoadEstadoMusica(){
		float musica = PlayerPrefs.GetFloat ("MusicaVolumen");
		volumenMusica.value = -1 * Mathf.Sqrt(Mathf.Abs(musica * 80));

		float efecto = 	PlayerPrefs.GetFloat("efectosVolumen");
		volumenFX.value = -1 * Mathf.Sqrt(Mathf.Abs(efecto * 80));
		Debug.Log("He leido los datos y los paso a los Slider.values" + volumenFX.value);

	}

	private void SaveEstadoMusica(){
		float musica = ( volumenMusica.value)*( volumenMusica.value) * -0.0125f;
		PlayerPrefs.SetFloat("MusicaVolumen",musica);

		float efecto = ( volumenFX.value)*( volumenFX.value) * -0.0125f;
		PlayerPrefs.SetFloat("efectosVolumen",efecto);
	}

	void Awake () {
		// Replaces any RectTransform assigned in the inspector with this object's own
		// RectTransform, so opening and closing always acts on this panel.
		panelConfig = gameObject.GetComponent<RectTransform>();
	}

	void Start () {
		LoadEstadoMusica();
	}

	public void  AbrirPanelConfig(){
		panelConfig.gameObject.SetActive(true);
	}

	public void CerrarPanelConfig(){
		SaveEstadoMusica();
		panelConfig.gameObject.SetActive(false);
	}

	public void Quit(){
		SaveEstadoMusica();
		Application.Quit();
	}

}//fin

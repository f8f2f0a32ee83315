/*
 * Purchase panel whose four public buttons each add a fixed amount (4000, 10000, 20000 or 30000)
 * through Puntuacion, refresh the gold label, save through EstadoJuego and play the panel's sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP_PanelCompra : MonoBehaviour
{
	public Text miOro;
	public static IAP_PanelCompra Instance {get;set;}
	private Puntuacion puntos;
	private AudioSource altavoz;



	// Use this for initialization
	void Awake () {
		Instance = this;
	}

	void Start(){
		puntos = FindObjectOfType<Puntuacion>();
		altavoz = GetComponent <AudioSource>();

		ActualizaMarcadorMioro();
	}

	/// <summary>
	/// Refreshes the label whenever the panel is reactivated, so it shows the current total.
	/// </summary>
	void OnEnable(){

		ActualizaMarcadorMioro();

	}

	public void CompraNumeroUno(){

		puntos.SumarPuntos(4000);
		ActualizaMarcadorMioro();
        EstadoJuego.estadoJuego.Guardar();
        altavoz.Play();
	}

	public void CompraNumeroDos(){

		puntos.SumarPuntos(10000);
		ActualizaMarcadorMioro();
        EstadoJuego.estadoJuego.Guardar();
        altavoz.Play();
	}

	public void CompraNumeroTres(){

		puntos.SumarPuntos(20000);
		ActualizaMarcadorMioro();
        EstadoJuego.estadoJuego.Guardar();
        altavoz.Play();
	}


	public void CompraNumeroCuatro(){

		puntos.SumarPuntos(30000);
		ActualizaMarcadorMioro();
        EstadoJuego.estadoJuego.Guardar();
        altavoz.Play();
	}

	void ActualizaMarcadorMioro(){
		
		// The label reads EstadoJuego.puntosGanados, not Puntuacion directly.
		miOro.text = EstadoJuego.estadoJuego.puntosGanados.ToString();
		
	}

}

/*
 * Tracks a level's money and kills and shows a delayed message panel when the level is won or the
 * player dies. The totals and the level number are read from and written back to
 * EstadoJuego.estadoJuego. Closing the panel grants the prize unless the player died, then reloads
 * Escena1 and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Puntuacion : MonoBehaviour
{
	public int puntosGanados;
	public int puntosFinales;

	public int nivelActual;
	public int enemigosPorNivel;
	public int enemigosMatadosNivel;

	private bool muertoPlayer;

	public Text marcadorPuntos;
	public Text miOro;
	public Text marcadorNivel;
	public GameObject panelSuperaNivel;

	void Awake ()
	{
		marcadorPuntos = GameObject.Find ("PuntuacionMarcador").GetComponent<Text>();
		miOro = GameObject.Find ("MiOroText").GetComponent<Text>();
		marcadorNivel = GameObject.Find ("NivelText").GetComponent<Text>();
		panelSuperaNivel = GameObject.Find ("PanelSuperaNivel");
		nivelActual = EstadoJuego.estadoJuego.nivel;
	}


	void Start ()
	{
		puntosFinales = EstadoJuego.estadoJuego.puntosFinales;
		puntosGanados = EstadoJuego.estadoJuego.puntosGanados;

		ActualizaMarcadorMoney();
		panelSuperaNivel.SetActive(false);

		// The death handler below is registered under the same name it carries, PersonajeMuerto.
		NotificationCenter.DefaultCenter().AddObserver(this, "PersonajeMuerto");

		marcadorNivel.text = "Nivel " + nivelActual + "\n" + enemigosPorNivel + "/" + 0;
	}

	/// <summary>
	/// Points can be negative. Only positive amounts raise puntosFinales; for example, -5 lowers
	/// puntosGanados by 5 and leaves puntosFinales unchanged.
	/// </summary>
	public void SumarPuntos(int puntos)
	{
		puntosGanados += puntos;
		if (puntos > 0)
		{
			puntosFinales += puntos;
		}

		EstadoJuego.estadoJuego.puntosGanados = puntosGanados;
		EstadoJuego.estadoJuego.puntosFinales = puntosFinales;

		ActualizaMarcadorMoney();
		CompruebaSuperadoNivel();
	}

	void CompruebaSuperadoNivel()
	{
		// Runs after every score change as well as every kill. Whenever kills reach
		// enemigosPorNivel, it advances the stored level and starts the win message again.
		if (enemigosMatadosNivel >= enemigosPorNivel)
		{
			EstadoJuego.estadoJuego.nivel = (nivelActual + 1);

			StartCoroutine(MostrarCartel("Enhorabuena! has superado el nivel "
			             + nivelActual + "\nRecibes:  +"
			             + OroPremio() + " Leuros "
			             + "\nTus leuros disponibles: " + EstadoJuego.estadoJuego.puntosGanados
			             + " \nTus leuros acumulados: " + EstadoJuego.estadoJuego.puntosFinales));
		}
	}
	
	void ActualizaMarcadorMoney()
	{
		marcadorPuntos.text = puntosGanados.ToString();
		miOro.text = puntosGanados.ToString();
	}

	public void SumarMuertes(int muerto)
	{
		enemigosMatadosNivel += muerto;
		marcadorNivel.text = "Nivel " + nivelActual + "\n" + enemigosPorNivel + "/" + enemigosMatadosNivel;
		CompruebaSuperadoNivel();
	}

	private void PersonajeMuerto(Notification notification)
	{
		muertoPlayer = true;
		StartCoroutine(MostrarCartel("Estas muerto! \n \nTus puntos disponibles: "
		             + EstadoJuego.estadoJuego.puntosGanados
		             + " \nTus puntos acumulados: " + EstadoJuego.estadoJuego.puntosFinales));
	}
	

	
	int CantidadEnemigos()
	{
		return nivelActual + 2;
	}

	int OroPremio()
	{
		// The prize grows with the level: level 3 gives (3+2)*10 = 50.
		return (nivelActual + 2) * 10;
	}
	int SaludPremio()
	{
		return (nivelActual + 2) * 2;
	}

	IEnumerator MostrarCartel(string discurso)
	{
		// The panel appears one second after the call. Its first child Text then receives the
		// message.
		yield return new WaitForSeconds(1f);
		panelSuperaNivel.SetActive(true);
		Text mensaje = panelSuperaNivel.GetComponentInChildren<Text>();
		mensaje.text = discurso;
	}

	public void ApagarCartel()
	{
		// The prize is added only after a level is won, not after a death. Adding it updates
		// EstadoJuego before Guardar runs below.
		if (!muertoPlayer)
		{
			SumarPuntos(OroPremio());
		}

		panelSuperaNivel.SetActive(false);
		SceneManager.LoadScene("Escena1");
		muertoPlayer = false;
		EstadoJuego.estadoJuego.Guardar();
	}
	
}

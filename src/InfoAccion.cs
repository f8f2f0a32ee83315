/*
 * Generic confirmation dialog: EncenderPanelInfo shows the panel with the configured title and
 * message and wires the two buttons. Confirming runs the action named in accion, and going back
 * unwires both buttons and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoAccion : MonoBehaviour
{
	public RectTransform panelInfoGeneral;
	private Text tituloInfoTexto;
	private Text mensajeInfoTexto;
	public string mensaje;
	public string titulo;
	public string accion;

	public Button confirmar;
	public Button atras;

	public GameObject salir;

	void Awake () {

	}

	// Use this for initialization
	void Start () {
	
	}

	public void EncenderPanelInfo() {
		panelInfoGeneral.gameObject.SetActive (true);


		// GameObject.Find only sees active objects, so the panel is activated first.
		tituloInfoTexto = GameObject.Find ("TituloInfo").GetComponent <Text>();
		tituloInfoTexto.text = titulo;


		mensajeInfoTexto = GameObject.Find ("TextoInfo").GetComponent <Text>();
		mensajeInfoTexto.text = mensaje;
		
		// The lambda reads the accion field when clicked, not when wired.
		confirmar.onClick.AddListener (() => {CompletarAccion(accion);});		
		atras.onClick.AddListener (() => {VolverAtras();});

	}

	void Update(){

	}		


	public void CompletarAccion (string accion){

		switch (accion)
		{
		case "salir":
			Salir ();

			break;
		case "resetDatos":
			ResetDatos();
			break;
		// Any other action string does nothing.
		default:			

			break;
		}

	}

	public void VolverAtras (){ 

		// Clearing the listeners keeps a later EncenderPanelInfo from stacking handlers.
		confirmar.onClick.RemoveAllListeners ();
		atras.onClick.RemoveAllListeners ();
		panelInfoGeneral.gameObject.SetActive (false);
		
	}

	void Salir(){                                   // Function SALIR

        PanelConfig panelConfi = salir.GetComponent <PanelConfig>();
        panelConfi.Quit();
    }                                               // Function SALIR

	void ResetDatos(){
		EstadoJuego.estadoJuego.ResetearDatos();
	}
}

/*
 * Runs one shop slot: it shows a catalogue item taken from the Recoger component on the arma
 * prefab, opens a shared info panel, and buys or equips the item. The unlocked flag is read from
 * EstadoJuego.estadoJuego.libreOb at the identificacion index on Start and written back there
 * after a weapon purchase. Weapons are paid for once and then equipped for free on later visits.
 * Perishable items such as potions cost points on every purchase and add health through
 * PlayerSalud. Equipping clears the player's grip point and places a new copy of the prefab there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjetoTienda : MonoBehaviour {
	
	public int identificacion;
	public int valorArma;
	public GameObject arma;
	public Text valorTexto;
	public Image imagenPequeña;
	public Image imagenGrande;
	public RectTransform panelInfoPrincipal;
	
	private Transform[] llevaObjeto;
	private RectTransform[]datosDeItems;
	
	
	public Text panelNoExito;
	private Text nombreArmaTexto;
	private Text damageText;
	private Text saludText;
	private Text descripcionArmaTexto;
	private string nombreArma;
	private string descripcion;
	private Sprite imagenArma;
	private int damageArma;
	private int incrementaSalud;
	private bool peredecedero;
	private PlayerMovement playerMovement;
	private PlayerSalud saludPlayer;
	private Puntuacion puntos; 
	
	private GameObject puntoAgarre;
	public Button confirmar;
	public Button volver;
	public bool armaDesbloqueada ;
	
	void Start () {
		PasarImagen();
		CargaDatosDesbloqueo();
		ApagaCandadosImagen(identificacion);
		if(valorTexto != null){
			valorTexto.text = valorArma.ToString();
		}
		panelInfoPrincipal.gameObject.SetActive(false);
	}
	/// <summary>
	/// In Start this runs before RecogerInfoObjeto, so peredecedero still holds its default false
	/// and the non-perishable rotation is applied; pasarPanelInfo calls it again once the item
	/// fields are loaded.
	/// </summary>
	private void PasarImagen(){
		imagenArma =arma.GetComponent<Recoger>().imagen;
		imagenPequeña.sprite = imagenArma;
		
		if(peredecedero){
			imagenGrande.rectTransform.rotation = Quaternion.identity;
		}else{
			imagenGrande.rectTransform.rotation =  Quaternion.Euler(0,0,282);//con 270 se mete dentro de la pared
		}
	}
	private void RecogerInfoObjeto(){
		damageArma = arma.GetComponent<Recoger>().damageArma;
		incrementaSalud =arma.GetComponent<Recoger>().aumentaSalud;
		nombreArma = arma.GetComponent<Recoger>().nombre;
		peredecedero =arma.GetComponent<Recoger>().peredecedero;
		descripcion = arma.GetComponent<Recoger>().descripcion;
	}
	private void RecogerInfosGenerales(){
		playerMovement = FindObjectOfType<PlayerMovement>();
		puntoAgarre = GameObject.Find("PuntoAgarrePlayer");
		puntos = FindObjectOfType<Puntuacion>();
		saludPlayer = FindObjectOfType<PlayerSalud>();
	}
	/// <summary>
	/// Player, score and grip references are gathered on each opening, so the shop keeps working
	/// after those objects are replaced in the scene.
	/// </summary>
	public void pasarPanelInfo(){
		RecogerInfosGenerales();
		RecogerInfoObjeto();
		PasarImagen();
		
		// The confirm listener is tied to this slot's identificacion; VolverAtras removes it so
		// that another slot can reuse the same shared button.
		confirmar.onClick.AddListener( () => {
				CompraArma(identificacion);
		});
		
		volver.onClick.AddListener(() => {
				VolverAtras();
		});
		
		panelInfoPrincipal.gameObject.SetActive(true);
		
		//textos
		nombreArmaTexto = GameObject.Find("TextNombreArma").GetComponent<Text>();
		nombreArmaTexto.text = nombreArma;
		
		descripcionArmaTexto = GameObject.Find("TextDescripcion").GetComponent<Text>();
		descripcionArmaTexto.text= descripcion;
		 
		damageText = GameObject.Find("TextDamageInfo").GetComponent<Text>();
		damageText.text = damageArma.ToString();
		
		saludText = GameObject.Find("TextSaludInfo ").GetComponent<Text>();
		saludText.text = incrementaSalud.ToString();
		
		imagenGrande.sprite = imagenArma;
		//puntos del jugador
		
		if(puntos.puntosGanados >= valorArma){
			confirmar.gameObject.SetActive(true);
			confirmar.GetComponentInChildren<Text>().text = "Comprar";
			panelNoExito.text= string.Empty;
		}else{
			confirmar.gameObject.SetActive(false);
			panelNoExito.text="TE FALTAN LEUROS";
		}
		
		if(armaDesbloqueada){
		 confirmar.gameObject.SetActive(true);
		 confirmar.GetComponentInChildren<Text>().text = "Equipar";
			panelNoExito.text = "YA LA TIENES";
		}
	}
	public void VolverAtras(){
		confirmar.onClick.RemoveAllListeners();
		panelInfoPrincipal.gameObject.SetActive(false);
	}
	/// <summary>
	/// Weapons go through Desbloqueos, which charges only if the weapon is still locked. Potions
	/// are charged on every buy: with 50 points and a price of 30, the score drops to 20 and health
	/// rises by incrementaSalud.
	/// </summary>
	public void CompraArma(int identificacion){
		//salud es recuperable
		if(!peredecedero){
			DestruyeArmasPortadas();
			Desbloqueos(identificacion);
			ApagaCandadosImagen(identificacion);
		}
		
		else if(puntos.puntosGanados >= valorArma){
			Debug.Log("Adquieres una pocion y Te resto la cantidad de " + valorArma +" a tu puntuacion");
			puntos.SumarPuntos(-valorArma);
			saludPlayer.CompraSalud(incrementaSalud);
		}
		VolverAtras();
	}
	private void IntanciaArma(){
		
		// The prefab's scale is saved before parenting, and reapplied afterwards as the local
		// scale so that the grip point's own scale does not distort the weapon.
		Vector3 escala = arma.transform.localScale;
		GameObject armaNueva = Instantiate(arma,puntoAgarre.transform.position,puntoAgarre.transform.rotation);
		
		Recoger recogerScript = armaNueva.GetComponent<Recoger>();
		
		armaNueva.transform.parent = puntoAgarre.transform;
		armaNueva.transform.localScale = escala;
		// Kinematic mode and disabled colliders keep the held weapon from falling or acting as a
		// pickup; the prefab needs at least two BoxColliders here.
		armaNueva.GetComponent<Rigidbody>().isKinematic = true;
		
		BoxCollider[] cols = armaNueva.GetComponents<BoxCollider>();
		cols[0].enabled = false;
		cols[1].enabled = false;
		
		// PlayerMovement's fields drive the animator and DoDamage's armed damage, so they must
		// match the weapon that was just spawned.
		playerMovement.estaArmado = true;
		playerMovement.tipoArma = recogerScript.tipoArma;
		playerMovement.damageArma = recogerScript.damageArma;
		Debug.Log("has enchufado este arma " + armaNueva);
		
		recogerScript.EnvioDeReferenciasParticulas();
	}
	public void DestruyeArmasPortadas(){
		
		RecogerInfosGenerales();// por siaca
		// GetComponentsInChildren also returns the grip point itself and only active children;
		// everything tagged "Arma" is destroyed.
		llevaObjeto = puntoAgarre.GetComponentsInChildren <Transform>();
		for(int i =0; i < llevaObjeto.Length; i++){
			if(llevaObjeto[i].tag == "Arma"){
				Destroy(llevaObjeto[i].gameObject);
			}
		}
			
		playerMovement.estaArmado = false;
		playerMovement.tipoArma = 0;
		
	}
	public void Desbloqueos(int identificacion){
			//metodo para guardar el desbloqueo
		if(armaDesbloqueada){
			IntanciaArma();
			return;
		}else if(puntos.puntosGanados >= valorArma){
			IntanciaArma();
			Debug.Log("Te resto la cantidad de " + valorArma +" a tu puntuacion");
			puntos.SumarPuntos(-valorArma);
			saludPlayer.CompraSalud(incrementaSalud);
			armaDesbloqueada = true;
			
		}
		// Without enough points the stored flag is rewritten as false, and the item remains
		// locked.
		EstadoJuego.estadoJuego.libreOb[identificacion] = armaDesbloqueada;
		EstadoJuego.estadoJuego.Guardar();
	}
	
	private void CargaDatosDesbloqueo(){
		// identificacion must be a valid index into libreOb.
		armaDesbloqueada =  EstadoJuego.estadoJuego.libreOb[identificacion];
	}
	public void ResetearDatosGuardados(){
		EstadoJuego.estadoJuego.ResetearDatos();
	}
	private void ApagaCandadosImagen(int identificacion){
		//apaga la imagen candado del objeto para poner la imagen del arma
		if(armaDesbloqueada){
				// Every active child named "ImagenDatos" is hidden, which shows the weapon art in
				// place of the lock.
				datosDeItems = gameObject.GetComponentsInChildren <RectTransform>();
				for(int i =0; i < datosDeItems.Length; i++){
					if(datosDeItems[i].name=="ImagenDatos"){
						datosDeItems[i].gameObject.SetActive(false);
					}
				}
		}
	}
}// fin

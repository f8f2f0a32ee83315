/*
 * Sits on the player's hit collider, damages enemies on trigger contact and updates the shared
 * enemy health display.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoDamage : MonoBehaviour {
	public int damage;
	private int acierto;
	public Image enemigoImage;
	public Slider sliderEnemigoSalud;
	public Text enemigoNombre;

	private PlayerMovement playerMovement;
	private Puntuacion puntuacionMarcador;

	void Awake(){
		// UI objects are found by exact name, including the trailing spaces in "EnemigoNombre "
		// and "EnemigoSaludSlider ".
		enemigoImage = GameObject.Find("EnemigoImage").GetComponent<Image>();
		enemigoNombre = GameObject.Find("EnemigoNombre ").GetComponent<Text>();
		sliderEnemigoSalud = GameObject.Find("EnemigoSaludSlider ").GetComponent<Slider>();
		
		// deshabilitar las caracteristicas del UI del enemigo hasta que se coja un enemigo
		enemigoImage.enabled = false;
		sliderEnemigoSalud.gameObject.SetActive(false);
		enemigoNombre.enabled = false;
		playerMovement = GetComponentInParent<PlayerMovement>();
		puntuacionMarcador = FindObjectOfType<Puntuacion>();

	}
	void OnTriggerEnter(Collider other){

		if(other.tag == "Enemigo"){
			acierto = GetComponentInParent<PlayerAttack>().acierto;
			bool oreja= true;
			// SendMessageUpwards reports every trigger contact, true for enemies and false
			// otherwise, to scripts on parent objects.
			SendMessageUpwards("Oreja",oreja);//se lo envio a un script de los padres
			ActualizarMarcadorEnemigo(other);
		}else if(other.tag != "Enemigo"){
			bool oreja = false;
			SendMessageUpwards("Oreja",oreja);
		}
	}
	
	void ActualizarMarcadorEnemigo(Collider other){

		EnemySalud enemy = other.GetComponentInParent<EnemySalud>();
		// A hit while airborne or armed is forced to acierto 4, the strongest level.
		if(!playerMovement.tocaSuelo || playerMovement.estaArmado){
			acierto = 4;
		}
		// Dead enemies take no damage and award no points; each living hit adds enemy.daPuntos.
		if(!enemy.muerto){
			enemy.ApplyDamage(CalculoDamage(), acierto);
			enemigoImage.enabled = true;
			enemigoImage.sprite = enemy.icon;
			sliderEnemigoSalud.gameObject.SetActive(true);
			sliderEnemigoSalud.maxValue = enemy.vidaInicial;
			sliderEnemigoSalud.value = enemy.vidaActual;
			enemigoNombre.enabled = true;
			enemigoNombre.text = enemy.nombreEnemigo;
			puntuacionMarcador.SumarPuntos(enemy.daPuntos);
		}
	}
	/// <summary>
	/// Unarmed hits deal 10 when acierto is below 3 and 20 otherwise, so an airborne punch (acierto
	/// 4) deals 20. Armed hits always use damageArma.
	/// </summary>
	private int CalculoDamage(){
		int damageAsestado = 0;
		if(!playerMovement.estaArmado){
			if(acierto < 3){
				damageAsestado = 10;
			}else if(acierto >= 3){
				damageAsestado = 20;
			}
		}else{
			damageAsestado = playerMovement.damageArma; 
		} 
		return damageAsestado;
	}
}

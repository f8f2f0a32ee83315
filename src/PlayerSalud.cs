/*
 * Tracks player health, flashes a damage overlay, and stuns the player after each hit by disabling
 * PlayerInputs until CloseDamage runs. Reaching zero health posts "PersonajeMuerto" through
 * NotificationCenter a single time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerSalud : MonoBehaviour {

	public float vidaActual;
	public float vidaInicial = 100.0f;
	public float velocidadFlaseado = 5.0f;
	public Color colorFlaseado = new Color(1,0,0,0.1f);
	public float tiempoCongelado = 0.4f;
	public Slider SaludSlider;
	public Image damageImage;	
	private bool recibeDamage;	
	private bool congelado;
	private bool muerto;
	private Animator anim;
	private AudioSource playerAudio;
	public AudioClip damageClip;
	public AudioClip muerteClip;
	private PlayerInputs playerInputs;
	private PlayerMovement playerMovements;

	void Awake(){
		anim = GetComponent<Animator>();
		playerAudio = GetComponent<AudioSource>();
		playerInputs = GetComponent<PlayerInputs>();
		playerMovements = GetComponent<PlayerMovement>();
		SaludSlider = GameObject.Find("PlayerSaludSlider").GetComponent<Slider>();
		damageImage = GameObject.Find("DamageImage").GetComponent<Image>();
	}
	void Start () {
		vidaActual = vidaInicial;
		SaludSlider.value = vidaActual;
	}
	
	// Update is called once per frame
	void Update () {
		// The overlay holds the flash colour while hurt, then fades to clear at a rate set by
		// velocidadFlaseado.
		if (recibeDamage) {
			damageImage.color = colorFlaseado;
		}else {
			damageImage.color = Color.Lerp(damageImage.color, Color.clear, velocidadFlaseado * Time.deltaTime ); 
		}
	}
	public void CompraSalud(int incrementoSalud){
		// Health has no upper clamp, so 90 health plus a 30 potion gives 120.
		vidaActual += incrementoSalud;
		SaludSlider.value = vidaActual;
		
	}
	public void ApplyDamage(int damage, int acierto){
		// Hits are ignored while stunned, which gives a short invulnerability window.
		if(!congelado){
			playerInputs.horizontal = 0f;
			playerInputs.vertical = 0f;
			playerInputs.enabled =false;
			congelado = true;
			recibeDamage = true;
			
			vidaActual -= damage;
			SaludSlider.value= vidaActual;
			anim.SetTrigger("HeridoAccion");
			anim.SetInteger("Herido",acierto);
			// Acierto 4 stuns for 2 s and knocks the player down, matching PlayerMovement's 2 s
			// lock; any other hit stuns for 0.4 s.
			if(acierto ==4){
				tiempoCongelado = 2f;
				playerMovements.CaeDeEsapaldas();
			}else{
				tiempoCongelado = 0.4f;
			}
			if(vidaActual <= 0){
				MuerteFuncion();
			}
			StartCoroutine("CloseDamage");
		}
	}
	IEnumerator  CloseDamage() {
		yield return new WaitForSeconds(tiempoCongelado);		
		congelado = false;
		playerInputs.enabled = true;
		recibeDamage = false;
	}
	private void MuerteFuncion(){
		// The guard keeps the death notification from being posted again by later hits.
		if(muerto){
			return;
		}
		muerto = true;
		anim.SetInteger("Herido",4);
		anim.SetBool("muerto",muerto);
		
		NotificationCenter.DefaultCenter().PostNotification(this,"PersonajeMuerto");
	
	}
	
}

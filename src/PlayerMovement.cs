/*
 * Drives the player's rigidbody from PlayerInputs each physics step: movement, a ground check,
 * jumping and animator parameters. caeDeEspalda, set for two seconds by CaeDeEsapaldas after a
 * heavy hit, locks all movement. canMove only locks movement while grounded. Walking sounds are
 * triggered per frame in Update.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour {

	private Rigidbody rigid;
	private Animator anim;
	private PlayerInputs plInput;
	private float mov;
	private AudioControl sonido;
	public float speed = 15f;
	public float fuerzaSalto = 20f;
	public bool canMove = true;
	public float groundRadius = 0.2f;
	public float fuerzaOstion;
	public bool tocaSuelo;
	public Transform groundCheck;
	public LayerMask mascaraSuelo;
	public LayerMask mascaraEnemigo;
	public bool caeDeEspalda;
	public bool estaArmado;
	public int tipoArma;
	public int damageArma;
	private bool miraDerecha;
	
	void Start () {
		rigid = GetComponent<Rigidbody>();
		anim = GetComponentInChildren<Animator>();
		plInput = GetComponent<PlayerInputs>();
		sonido = GetComponent<AudioControl>();
	}
	
	void FixedUpdate () {
		Movimiento();
		EnSuelo();
			UpdateAnimator();
	}
	
	public void Update(){
		SonidoCaminar();
	}
	
	void Movimiento(){
		// Movement runs when the player is free and not knocked down, and in mid-air even if
		// canMove is false.
		if((canMove && !caeDeEspalda) || (!caeDeEspalda && !tocaSuelo)){
			// Horizontal input moves along world Z and vertical input along negative X.
			Vector3 movimientoIzquierda = Vector3.forward * plInput.horizontal;
			Vector3 movimientoArriba = Vector3.left * plInput.vertical;
			
			// Clamping stops diagonals from being faster: with inputs (1,1) the raw length √2 is
			// scaled to 1, giving about 0.707×speed on each axis.
			Vector3 movimientoSum = Vector3.ClampMagnitude(movimientoIzquierda + movimientoArriba, 1f);
			// The current Y velocity is kept, so gravity and jumps are not overwritten.
			rigid.velocity = new Vector3(movimientoSum.x * speed, rigid.velocity.y, movimientoSum.z * speed);
			
			anim.SetFloat("movimiento",Mathf.Abs(movimientoSum.magnitude));
			
			if(plInput.horizontal > 0 && miraDerecha){
				Flip();
			}else if(plInput.horizontal < 0 && !miraDerecha){
				Flip();
			} 
		}else if((!canMove && tocaSuelo) || caeDeEspalda){
			// This zeroes all velocity, including vertical, while the player is stunned on the
			// ground or knocked down.
			rigid.velocity = Vector3.zero;
		}
		
	}
	void EnSuelo(){
		// Standing on an enemy counts as ground, so the player can jump off enemies.
		tocaSuelo = Physics.CheckSphere(groundCheck.position, groundRadius, mascaraSuelo) || 
		Physics.CheckSphere(groundCheck.position, groundRadius, mascaraEnemigo);
		
		if (tocaSuelo && plInput.saltoValue) {
			// The impulse also carries the current horizontal velocity as force, which adds a
			// forward push to the jump.
			rigid.AddForce(new Vector3(rigid.velocity.x, fuerzaSalto,rigid.velocity.z), ForceMode.Impulse);
			SonidoSalto();
		}
		// Clearing the flag each step makes one press give at most one jump, even if further
		// physics steps run before the next input poll, and drops a press made in the air.
		plInput.saltoValue = false;
	}
	void Flip(){
		miraDerecha =!miraDerecha;
		transform.Rotate(Vector3.up,180);
	}
	public void CaeDeEsapaldas(){
		caeDeEspalda = true;
		StartCoroutine(TiempoCaeEspalda());
	}
	IEnumerator TiempoCaeEspalda(){
		yield return new WaitForSeconds(2f);
		caeDeEspalda=false;
	}
	void SonidoCaminar(){
		// The sound plays only when unpaused and when the source is idle, so the clip is not
		// restarted every frame.
		if(plInput.horizontal != 0 && tocaSuelo && Time.timeScale > 0 && !sonido.altavoz.isPlaying){
			sonido.SonidoCaminar();
		}
	}
	void SonidoSalto(){
		sonido.SonidoSalto();
	}
	
	void UpdateAnimator(){
		anim.SetFloat("moveY", rigid.velocity.y);
		anim.SetBool("tocaSuelo", tocaSuelo);	
		anim.SetInteger("Arma", tipoArma);
		anim.SetBool("Armado", estaArmado);
		anim.SetBool("CaeEspaldas", caeDeEspalda);
		
	}
}

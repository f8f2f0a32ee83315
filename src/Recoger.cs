/*
 * Lets the player pick up this weapon by pressing fire1 while standing in its trigger. After
 * tiempoRecoger, any weapon already held under PuntoAgarrePlayer is dropped back into physics, and
 * this one is attached there. PlayerMovement then receives the weapon type and damage. Each weapon
 * object needs at least two BoxColliders, since colliders 0 and 1 are switched by index.
 */
using UnityEngine;
using System.Collections;

public class Recoger : MonoBehaviour
{
	public string nombre;
	public string descripcion;
	public Sprite imagen;
	public int tipoArma;
	public int damageArma;
	public int aumentaSalud;
	public bool peredecedero;
	public bool tieneParticulas;
	public float tiempoRecoger;

	[HideInInspector]
	public Animator anim;

	private bool iniciadaCoroutine;
	private PlayerInputs plInput;
	private PlayerMovement playerMovement;



	void Start ()
	{
		plInput = FindObjectOfType<PlayerInputs>();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		anim = player.GetComponent<Animator>();
		playerMovement = FindObjectOfType<PlayerMovement>();
	}
	                        
	/// <summary>
	/// Runs on every physics step while the player stays inside. A new coroutine can start on each
	/// step, so the iniciadaCoroutine flag inside it lets only one pickup proceed.
	/// </summary>
	public void OnTriggerStay (Collider other)
	{
		if (other.tag == "Player")
		{
			if(plInput.fire1)
			{
				anim.SetBool("recoge", true);
				StartCoroutine(
					RecogerFunction());
				
			}
		}
	}

	IEnumerator RecogerFunction()
	{

			if (!iniciadaCoroutine && plInput.fire1)
			{
				// The flag stays set during the wait, so coroutines started in the meantime do
				// nothing.
				iniciadaCoroutine = !iniciadaCoroutine;
				GameObject puntoAgarre = GameObject.Find("PuntoAgarrePlayer");
				yield return new WaitForSeconds (tiempoRecoger);
				// The scale is read before re-parenting, so AgarramosArma can restore it
				// afterwards.
				Vector3 escala = gameObject.transform.localScale;

				SoltamosArma(puntoAgarre);
				AgarramosArma(puntoAgarre, escala);

				iniciadaCoroutine = !iniciadaCoroutine;
			}
	}

	void SoltamosArma(GameObject puntoAgarre)
	{
		Transform[] cmp = puntoAgarre.GetComponentsInChildren<Transform>();
		for (int x = 0; x < cmp.Length; x++)
		{
			if(cmp[x].tag == "Arma")
			{

				// Changing the parent keeps the world transform and alters localScale, so the old
				// local scale is saved and written back.
				Vector3 escala = cmp[x].localScale;
				cmp[x].GetComponent<Rigidbody>().isKinematic = false;
				cmp[x].parent = null;
				cmp[x].localScale = escala;
				BoxCollider [] colliders = cmp[x].GetComponents<BoxCollider>();
				colliders[0].enabled = true;
				colliders[1].enabled = true;
				
				
			}
		}
	}

	public void AgarramosArma(GameObject puntoAgarre, Vector3 escala)
	{
		
		GetComponent<Rigidbody>().isKinematic = true;
		BoxCollider [] colliders = gameObject.GetComponents<BoxCollider>();
		colliders[0].enabled = false;
		colliders[1].enabled = false;
		gameObject.transform.position = puntoAgarre.transform.position;
		gameObject.transform.rotation = puntoAgarre.transform.rotation;
		gameObject.transform.parent = puntoAgarre.transform;
		gameObject.transform.localScale = escala;
		playerMovement.estaArmado = true;
		playerMovement.tipoArma = tipoArma;
		playerMovement.damageArma = damageArma;
		EnvioDeReferenciasParticulas();
		anim.SetBool("recoge", false);
	}
	
	public void EnvioDeReferenciasParticulas()
	{

		if(tieneParticulas)
		{
			// This is sent after parenting to the grip point, so the player's hierarchy above it
			// also receives the message.
			SendMessageUpwards("ObtenReferenciaArma", gameObject);
		}else{
			SendMessageUpwards("QuitaReferenciaArma");
		}

	}


	

}

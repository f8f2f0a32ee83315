/*
 * Fires a projectile toward the player on spawn and damages the player on contact. The projectile
 * then destroys itself on contact, or after tiempoVida.
 */
using UnityEngine;



public class VelocidadProyectil : MonoBehaviour
{
	public float velocidad;
	public float tiempoVida;
	public int damage;
	public int acierto;

	private Rigidbody rigid;
	private Transform player;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		// Aims at the player's x and z but at a fixed height of 1. For example, from (0,3,0)
		// toward a player at (4,0,0), the direction is (4,-2,0), normalized and then multiplied by
		// velocidad.
		Vector3 directorProyectil = new Vector3(player.position.x - transform.position.x,
		                                         1 - transform.position.y,
		                                         player.position.z - transform.position.z);
		rigid = GetComponent<Rigidbody>();

		rigid.velocity = directorProyectil.normalized * velocidad;
		Destroy (gameObject, tiempoVida);

	}


	void OnTriggerEnter (Collider other)
	{

		if (other.gameObject.tag == "Player")
		{
			HerirJugador(other);
			Destruccion ();
			
		}
		else if (other.tag != "Player")
		{
			return;
		}
	}

	void HerirJugador(Collider other)
	{
		// This searches the hit collider's object and its parents, so a collider on a child of the
		// player still reaches PlayerSalud.
		PlayerSalud playerSalud = other.GetComponentInParent<PlayerSalud>();

		// Overwrites any acierto value set in the inspector with 4 before damage is applied.
		acierto = 4;

		playerSalud.ApplyDamage(damage, acierto);
	}

	void Destruccion()
	{
		Destroy (gameObject, 0);
	}
	
}

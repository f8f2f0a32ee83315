/*
 * A coin starts kinematic until CambiaKinematic hands it to physics. It destroys itself after 10
 * s, and on player contact it adds puntosDa and plays a reward sound.
 */
using UnityEngine;

public class Monedas : MonoBehaviour {
	
	private Rigidbody rigid;
	private Puntuacion puntuacionMarcador;
	public int puntosDa;
	void Start () {
		rigid = GetComponent<Rigidbody>();
		rigid.isKinematic = true;
		puntuacionMarcador = FindObjectOfType<Puntuacion>();
		Destroy(gameObject,10);
	}
	
	public void CambiaKinematic(){
		rigid.isKinematic = false;
	}
	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag =="Player"){
		Debug.Log("He chocado");
		puntuacionMarcador.SumarPuntos(puntosDa);
		Destroy(gameObject);
		// Destroy is deferred to the end of the frame, so this call still runs.
		other.gameObject.GetComponent<AudioControl>().SonidoPremio();
		}
	}
}

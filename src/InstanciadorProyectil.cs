/*
 * Spawns proyectil copies at the "Disparador" child and hides the "Corazon" child at start. The
 * last child with each name wins.
 */
using UnityEngine;

public class InstanciadorProyectil : MonoBehaviour {

	public GameObject proyectil;
	private Transform[] objetosHijos;
	public GameObject corazonPadre;
	private Transform disparadorCorazon;

	void Start () {
		//buscar referencias activas que no sean de este script
		objetosHijos = GetComponentsInChildren<Transform>();
		for(int i=0; i < objetosHijos.Length; i++){
			if(objetosHijos[i].name == "Corazon"){
				corazonPadre = objetosHijos[i].gameObject;
			}
			if(objetosHijos[i].name == "Disparador"){
				disparadorCorazon = objetosHijos[i];
			}
		}
		if(corazonPadre != null){
			corazonPadre.SetActive(false);
		}
		
	}
	public void LanzaCorazon(){
		// The search runs again on every launch, so disparadorCorazon follows whichever
		// "Disparador" is currently active.
		objetosHijos = GetComponentsInChildren<Transform>();
		for(int i=0; i < objetosHijos.Length; i++){
			if(objetosHijos[i].name == "Disparador"){
				disparadorCorazon = objetosHijos[i];
			}
		}
		Instantiate(proyectil,disparadorCorazon.position,disparadorCorazon.rotation);
	}
}

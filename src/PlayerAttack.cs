/*
 * El ataque del jugador: la misma cuenta de combo (acierto, Recuento), el mismo ritmo de ataque y la
 * misma apertura y cierre del "DamageCollider" que EnemyAttack, pero el ataque empieza mientras se
 * mantiene "Golpe" (PlayerInputs.fire1) y DoDamage le cuenta cada contacto con Oreja.
 */
using UnityEngine;

public class PlayerAttack : EnemyAttack {

	private PlayerInputs plInput;

	void Awake(){
		plInput = GetComponent<PlayerInputs>();
	}

	void FixedUpdate(){
		if(plInput.fire1){
			ataca = true;
		}
	}

	public void Oreja(bool impacto){
		Recuento(impacto);
	}
}

/*
 * Spawns each level's enemies over time. Start picks per-type counts from the current level and
 * totals them into Puntuacion.enemigosPorNivel. A coroutine then places one enemy every
 * tiempoInstanciados seconds at a random child spawn point until the total reaches zero. Types
 * come out in array order, all of the first remaining type before the next.
 */
using UnityEngine;
using System.Collections;

public class Instanciador : MonoBehaviour
{
	public Transform[] instaciadores; //Areas de Instanciación de Enemigos
	private Puntuacion puntuacion;
	public GameObject[] EnemigoAInstanciar;
	public float tiempoInstanciados;

	private int [] enemigosCantidad; //Enemigo1, Enemigo2, Enemigo3, ...
	private int cantidadTotal = 0;
 
	void Awake () {

		puntuacion = FindObjectOfType<Puntuacion>();
		// GetComponentsInChildren includes this object's own Transform at index 0, which the
		// random pick later skips.
		instaciadores = GetComponentsInChildren<Transform>();
	}

	void Start(){

		// The coroutine yields once before its loop, so the counts set just after this call are in
		// place before cantidadTotal is first checked.
		StartCoroutine(InstanciaEnemigosNivel());
		EnemigosPorNivel();
		SumaEnemigos();

	}


	void EnemigosPorNivel(){

		/*                 villano, malandrin, normalon, gordon, pijo, matarife */

		switch (puntuacion.nivelActual)
		{
		case 0:
			enemigosCantidad = new int [5] {1, 0, 0, 0, 0};
			break;

		case 1:
			enemigosCantidad = new int [5] {0, 1, 0, 0, 1};
			break;

		case 2:
			enemigosCantidad = new int [5] {0, 1, 2, 0, 0};
			break;
			
		case 3:
			enemigosCantidad = new int [5] {1, 0, 1, 1, 0};
			break;
			
		case 4:
			enemigosCantidad = new int [5] {1, 2, 0, 0, 0};
			break;

		case 5:
			enemigosCantidad = new int [5] {0, 1, 1, 2, 0};
			break;

		case 6:
			enemigosCantidad = new int [5] {2, 2, 0, 0, 0};
			break;

		case 7:
			enemigosCantidad = new int [5] {0, 0, 1, 3, 1};
			break;

		case 8:
			enemigosCantidad = new int [5] {2, 0, 0, 3, 0};
			break;		

		case 9:
			enemigosCantidad = new int [6] {0, 0, 2, 2, 0, 1};
			break;

		case 10:
			enemigosCantidad = new int [5] {0, 3, 0, 2, 0};
			break;

		case 11:
			enemigosCantidad = new int [6] {3, 0, 0, 0, 0, 3};
			break;	

		case 12:
			enemigosCantidad = new int [6] {0, 2, 0, 2, 0, 3};
			break;			

		case 13:
			enemigosCantidad = new int [6] {0, 0, 1, 3, 0, 4};
			break;			

		case 14:
			enemigosCantidad = new int [6] {0, 4, 0, 0, 1, 1};
			break;			

		case 15:
			enemigosCantidad = new int [5] {2, 2, 2, 2, 0, };
			break;			

		case 16:
			enemigosCantidad = new int [6] {3, 2, 3, 2, 1, 3 };
			break;	

		default:
			EnemigosNiveles();
			break;
		}
	
	}



	/// <summary>
	/// For levels above 16 each type gets the level minus 14, and pijos the level minus 15; level
	/// 17 gives {3, 3, 3, 3, 2, 3}, 17 in all.
	/// </summary>
	void EnemigosNiveles(){
		
		// Nivel - Villano
		int cantidadVillanos = puntuacion.nivelActual - 14; 
		// Nivel - Malandrin
		int cantidadMalandrines = puntuacion.nivelActual - 14; 
		// Nivel - Normal
		int cantidadNormal =  puntuacion.nivelActual - 14;
		// Nivel - Gordo
		int cantidadGordos = puntuacion.nivelActual - 14;
		// Nivel - Pijo
		int cantidadPijos = puntuacion.nivelActual - 15;
		// Nivel - Matarife
		int cantidadMatarifes = puntuacion.nivelActual - 14;
		//                 villano, malandrin, normal, gordon, pijo, matarife 
		enemigosCantidad = new int [6] {cantidadVillanos, cantidadMalandrines, cantidadNormal, cantidadGordos, cantidadPijos, cantidadMatarifes };
		
	}




	void SumaEnemigos(){

		// Level 2, for example, sums 0+1+2+0+0 = 3.
		for(int i = 0; i < enemigosCantidad.Length; i++){

			cantidadTotal += enemigosCantidad[i];

		}
		puntuacion.enemigosPorNivel = cantidadTotal;
	}	


	IEnumerator InstanciaEnemigosNivel (){

		yield return new WaitForSeconds (0f);

		while (cantidadTotal > 0){
			InstanciasEnemigos ();
			yield return new WaitForSeconds (tiempoInstanciados);
		}
	}


	void InstanciasEnemigos(){
		// Random.Range with integers excludes the upper bound, so i runs from 1 to the last child.
		int i = Random.Range (1, instaciadores.Length);
		int tipo = QuienQueda();

		// A negative type means no counts remain, so nothing spawns.
		if(tipo >= 0){
		Instantiate (EnemigoAInstanciar[tipo], instaciadores[i].position, EnemigoAInstanciar[tipo].transform.rotation);
		enemigosCantidad[tipo]--;
		cantidadTotal--;
		}
	}


	int QuienQueda(){

		// Stays -1 when every count is zero.
		int querango = -1;

		for(int i = 0; i < enemigosCantidad.Length; i++){


			if (enemigosCantidad[i] > 0){

				querango = i;
				return querango;

			}
				
		}

		Debug.Log("He sacado " + querango);

		return querango;
	}
}

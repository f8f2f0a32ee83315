using UnityEngine;
using System.Collections;

public class EnemySalud : MonoBehaviour
{
	public string nombreEnemigo = "MiNombre";       // Nombre del Enemigo si se muestra (no se usa)
	public float vidaInicial = 100f;                // Cuanta vida tenemos de inicio
	public float vidaActual;                        // Cuanta vida tenemos actualmente
	public bool congelado = false;                  // Variable para congelar al enemigo tras recibir un golpe
	public bool muerto = false;                     // Variable para saber si estoy muerto
	public float tiempoCongelao = 4f;               // Tiempo que dura congelado
	public bool puedeMorir;                         // Para hacer boss que no puedan morir
	public int herido = 0;                          // Variable para ver si estamos heridos y a que valor (distintas respuesta un herido leve o uno fatal)
	public Transform player;                        // Variable que lleva el transform del jugador
	public Sprite icon;                             // Icono que guarda para mostrar (no se usa)
	public AudioClip damageClip;                    // WAV que se escucha en pegarle
	public AudioClip muerteClip;                    // WAV que se escucha en morir
	public int daPuntos;                            // Puntiación que se le da a la pelusilla (no ALMACENADA, es para currar!)
    public float tiempoDescansoPegar;               // Tiempo para que deje de descansar después de recibir un golpe
    private bool llaveDescansoPegar;                // Boolean para llamar a rutina de descanso
    private EnemyAttack enemyAttack;                // Variable que lleva el componente con los comportamientos de pegar
	private Puntuacion marcadorMuertes;             // Variable que gestiona el marcador total
	private Animator anim;                          // Variable para las animaciones


	// Use this for initialization
	void Start () {                                 // Start

        player = GameObject.FindGameObjectWithTag("Player").transform; 
        anim = GetComponent <Animator>();
		vidaActual = vidaInicial;
		enemyAttack = gameObject.GetComponent<EnemyAttack>();
        marcadorMuertes = FindObjectOfType<Puntuacion>();
        llaveDescansoPegar = true;
    
    }                                               // Fin Start
	
	// Update is called once per frame
	void Update () {                                // Update

		
	}                                               // Fin Update

    public void ApplyDamage(int damage, int acierto){               // ApplyDamage(int, int)

        if (!congelado){

			congelado = true;
            enemyAttack.descansoPegar = true;
            vidaActual -= damage;
            anim.SetTrigger("HeridoAccion");
            anim.SetInteger("Herido",acierto);
			if(acierto == 4){
                
                Debug.Log("soy " + gameObject.name + " y me han hecho un acierto: " + acierto);
                   tiempoCongelao = 3f;
            }else{
            tiempoCongelao = 0.35f;
            }
            if (vidaActual <= 0 && puedeMorir){

				MuerteFuncion();
			}
			StartCoroutine(TiempoDescansoPegar());
            StartCoroutine(CloseDamage());
            
        }

	} 
		
    IEnumerator CloseDamage(){                           // Rutina Tiempo Congelado al recibir un golpe

        yield return new WaitForSeconds(tiempoCongelao);    // Tiempo que espera
        congelado = false;                                  // Deja de estar congelado
            
    }                                                       // Fin Rutina Tiempo Congelado al recibir un golpe

    IEnumerator TiempoDescansoPegar(){                      // Rutina Tiempo Descanso Pegar

        if(llaveDescansoPegar){
            llaveDescansoPegar = false;
            yield return new WaitForSeconds(tiempoDescansoPegar);
            llaveDescansoPegar = true;
            enemyAttack.descansoPegar = false;
        }
    }
                
	public void MuerteFuncion(){                            // MuerteFuncion PUBLICA (No utilizado como PRIVATE)

        if (muerto){                                        // Si ya estoy muerto --> Cancela

            return;
        }

        muerto = true;                                      // Estoy muerto

        anim.SetInteger("Herido",4);
        anim.SetBool("muerto",muerto);                      // ANIMATOR
        marcadorMuertes.SumarMuertes(1);                    // Sumamos a MARCADOR MUERTE = ACUMULADOR VALOR MUERTES
		StartCoroutine(QuitarloDeObstaculo());              // Comienzo Rutina CAIDA

		Rigidbody rg = GetComponent <Rigidbody>();                              // CAIDA	
		CapsuleCollider col = GetComponent <CapsuleCollider>();                 // CAÍDA
		rg.isKinematic = true;                                                  // CAÍDA
		col.isTrigger = true;                                                   // CAÍDA
	}

	 IEnumerator QuitarloDeObstaculo(){

		yield return new WaitForSeconds(1);                                     // CAÍDA 1S

		Rigidbody rg = GetComponent <Rigidbody>();                              // CAIDA	
		CapsuleCollider col = GetComponent <CapsuleCollider>();                 // CAÍDA
		rg.isKinematic = true;                                                  // CAÍDA
		col.isTrigger = true;                                                   // CAÍDA

	}

}

using UnityEngine;
using System.Collections;

public class EnemyMovementsGorda : MonoBehaviour
{
    private Rigidbody rigid;                                // Variable que lleva el Rigidbody de este componente
    private Animator anim;                                  // Variable que lleva el Animator de este componente (Determina las animaciones del personaje)
    public float speed;                                     // Variable que determina la velocidad del personaje (facilita la creación de distintos enemigos parecidos)
    public bool canMove = true;                             // Variable bool que impide movimientos en ciertas situaciones (Esta es la regla madre para no moverse, si no es true, no le deja)
    private bool llaveCoroutine = true;                     // Variable boolean para llamar una vez a una IEnumerator
    private bool topaGorda;                                 // Variable que determina si la Gorda esta atacando o no
    private bool baileGorda;                                // Variable que determina si la Gorda esta bailando o no
    public bool puedePerseguir = true;                      // Variable que determina que podemso perseguir a nuestro objetivo?
    public float factorDest;
    public float tiempoMaxTopazo;                           // Variable que determina el tiempo de ataque máximo
    public float tiempoMaxNormalState;                      // Variable que determina el tiempo de abandono máximo
    private float tiempoTopazo = 0;                         // Variable que determina el tiempo de ataque hasta ahora
    private float tiempoNormalState = 0;                    // Variable que determina el tiempo de abandono hasta ahora
    private Vector3 dondeVa;                                // Variable que marca la posición destino del personaje
    private float distanciaDestino;                         // Variable que mide la distancia que queda hasta llegar a lo seleccionado
    private EnemyAttack enemyAttack;                        // Variable que lleva el script del Controlador de DañosLanzados
    private EnemySalud enemySalud;                          // Variable que lleva el script Personal de Salud
    public bool hayLoteria;                                 // Variable que determina si estamos "escogiendo una loteria dentro de las situaciones posibles" ;P (emccional)
    private int numeroLoteria;                              // Variable que almacena el resultado de la loteria emocional
    public enum AIState { correTopando, normalState, resetAI } //Variables que determinan los comportamientos de ir al Ataque (correTopando), Lejos del jugador (NORMALSTATE), Reset que es cuando la Inteligencia Artificial lo decide
    public AIState aiState;                                 // Estado del personaje
    private Transform player;                               // Variable que lleva el Transform del Player
    private AudioControl ruido;                             // Variable que lleva el AudioControl del personaje

    private bool miraDerecha;                               // Variable que determina si el personaje mira a la derecha
    private bool playerADerecha;                            // Variable que determina si el personaje esta a la derecha o no
    private float ataqueLlave;                              // No usada
    private bool zonaAtaque;                                // No usada
    private float seMueve;



    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;                  // Encuentralo y a esta directo
        anim = GetComponentInChildren<Animator>();                                      // Este sera el animator

    }
    // Use this for initialization
    void Start()
    {
        rigid = GetComponent<Rigidbody>();                                              // El rigidbody es mio                                                    
        enemyAttack = GetComponent<EnemyAttack>();                                      // Este es el mio
        enemySalud = GetComponent<EnemySalud>();                                        // Ole este tambien es
        ruido = GetComponent<AudioControl>();
        aiState = AIState.resetAI;															// Reseteamos el IA para que no me moleste la primiciva
        aiState = AIState.correTopando;														// Preparamos el comportamiento inicial en modo ataque

    }

    // Update is called once per frame
    public void Update()
    {

        //-----010 Miramos para donde esta el player para mirar en dicha posición

        playerADerecha = (player.position.z < transform.position.z) ? true : false;		// Comprobamos si el  player esta a la izdo. o der.

        if (playerADerecha && !miraDerecha){										// Si el Player esta a la derecha y nosotros miramos a la izdo. --> Cambiamos de giro

		Flip();

        }

        if (!playerADerecha && miraDerecha){										// Si el Player esta a la izdo. y nosotros miramos a la derecha --> Cambiamos de giro

		Flip();

        }																									

        //------020 Comportamientos

        CheckDistance();																// Miramos a que distancia del objetivo estamos 										
        States();																		// Enumeramos los estados
        UpdateAnimator();																// Actualizamos la animación

        if (enemySalud.muerto){															// Si estoy muerto --> Adióooos !!! !comportamiento!

		enabled = false;

        }

    }                                                        // Function Update

    void FixedUpdate()																	// Function FixedUpdate
	{

    }                                                       // Fin FixedUpdate

    void Flip()                                                             // Function Flip
	{

		if(!enemySalud.muerto){										// MIRA DERECHA-IZDA

        miraDerecha = !miraDerecha;
        transform.Rotate(Vector3.up, 180f);								//<---- Gira 0-180º	

        }

    }                                                       // Fin Flip

    private void States(){                                  // Function Estados

        switch (aiState){

			case AIState.correTopando:									// Si estado == "correTopando"

			CorreTopando();												//---->CorreTopando()
			break;														//1-----1

			case AIState.normalState:									// Si estedo == "normalState"

			NormalState();												//---->NormalState()
			break;														//1-----1

			case AIState.resetAI:										// Si estado == "resetAI"

			ResetAI();													//---->ResetAI()
			break;														//1-----1

        }

    }                                                       // Fin Estados

    void ResetAI(){                                         // Function Reset + O /

		Vector3 distanciaMedia = transform.position*(1-factorDest) + player.position*factorDest;		// Función de media para saber como de cerca podemos llegar al jugador con factorDest
		dondeVa = new Vector3(distanciaMedia.x,0f,distanciaMedia.z);									// Sacando la media en Vector 3
		tiempoMaxNormalState = BomboLoteria();															// Devuelve un valor entero ALEATORIO entre 3 y 9
		aiState = AIState.correTopando;

    }                                                       // Function Reset + O /

    void NormalState() {                                    // Function NormalState

        tiempoNormalState += Time.deltaTime;
        topaGorda = false;
        baileGorda = true;

        if (tiempoNormalState >= tiempoMaxNormalState){     // Si nos encontramos en NormalState durante mas tiempo del que decida el programa, para relajar la presión

            tiempoNormalState = 0;
            aiState = AIState.resetAI;						//→→→→→→→->Comportamiento en Update
        }
    }                                                       // Function NormalState      

    void CorreTopando(){                                    // Function CorreTopando

        if (!enemyAttack.descansoPegar){

            tiempoTopazo += Time.deltaTime;

            Vector3 direccion = dondeVa - transform.position;
            rigid.MovePosition(transform.position + direccion.normalized * Time.deltaTime * speed);
            anim.SetFloat("movimiento", rigid.velocity.magnitude);
            topaGorda = true;
            baileGorda = false;

            if (distanciaDestino < 1 || tiempoTopazo > tiempoMaxTopazo){

                tiempoTopazo = 0;
                hayLoteria = false;
                aiState = AIState.normalState;

            }

        }else{

            tiempoTopazo = 0;
            hayLoteria = false;
            aiState = AIState.normalState;

        }

    }                                                       // Function CorreTopando

    void CheckDistance(){                                  // Function Distancia

        distanciaDestino = Vector3.Distance(transform.position, dondeVa);


    }                                                      // Function Distancia

    int BomboLoteria()                                      // Function Loteria con retorno de int
	{
        hayLoteria = true;
        numeroLoteria = Random.Range(3, 10);
        return numeroLoteria;
    }                                                       // Function Loteria con retorno de int

    void UpdateAnimator(){                                 // Function UpdateAnimator

        anim.SetBool("BaileGorda", baileGorda);
        anim.SetBool("TopaGorda", topaGorda);

        if (baileGorda && !ruido.altavoz.isPlaying){
			
        	ruido.SonidoEsfuerzo();

        }

    }                                                       // Function UpdateAnimator

    IEnumerator Espera(){                                   // IEnumerator para Espera();

        if(llaveCoroutine){

            llaveCoroutine = !llaveCoroutine;
			yield return new WaitForSeconds(2);
            llaveCoroutine = !llaveCoroutine;
        }
    }                                                       // Fin IEnumerator para Espera();

}                                                           // Fin Class

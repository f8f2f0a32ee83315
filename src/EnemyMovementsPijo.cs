using UnityEngine;

public class EnemyMovementsPijo : MonoBehaviour
{
    private Rigidbody rigid;                                // Variable que lleva el Rigidbody de este componente
    private Animator anim;                                  // Variable que lleva el Animator de este componente (Determina las animaciones del personaje)
    public float speed;                                     // Variable que determina la velocidad del personaje
    public bool canMove = true;                             // Variable bool que impide movimientos en ciertas situaciones
    private bool pijoFinaliza;                              // Variable que determina si el Pijo se va de la pantalla
    public Transform[] puntos;                              // Puntos de la escena a los que puede correr el Pijo
    private Vector3 destino;                                // Variable que marca la posición destino del personaje
    private float distanciaDestino;                         // Variable que mide la distancia que queda hasta llegar al destino
    private EnemyAttack enemyAttack;                        // Variable que lleva el script del Controlador de DañosLanzados
    private EnemySalud enemySalud;                          // Variable que lleva el script Personal de Salud
    private bool miraDerecha = true;                        // Variable que determina si el personaje mira a la derecha
    private bool destinoADerecha;                           // Variable que determina si el destino esta a la derecha o no
    public float tiempoMaxNormalState;                      // Variable que determina el tiempo máximo en NormalState
    public float tiempoMaxCorre;                            // Variable que determina el tiempo máximo corriendo
    private float tiempoNormalState;                        // Variable que determina el tiempo en NormalState hasta ahora
    private float tiempoCorre;                              // Variable que determina el tiempo corriendo hasta ahora
    private float tiempoEnPantalla;                         // Variable que cuenta el tiempo que lleva el Pijo en pantalla
    public bool hayLoteria;                                 // Variable que determina si estamos "escogiendo una loteria dentro de las situaciones posibles"
    private int numeroLoteria;                              // Variable que almacena el resultado de la loteria
    public enum AIState { corre, normalState, resetAI }     // Variables que determinan los comportamientos de correr (corre), espera (NORMALSTATE) y Reset
    public AIState aiState;                                 // Estado del personaje



    void Awake()
    {
        anim = GetComponentInChildren<Animator>();                                      // Este sera el animator

    }
    // Use this for initialization
    void Start()
    {
        rigid = GetComponent<Rigidbody>();                                              // El rigidbody es mio
        enemyAttack = GetComponent<EnemyAttack>();                                      // Este es el mio
        enemySalud = GetComponent<EnemySalud>();                                        // Ole este tambien es
        aiState = AIState.resetAI;															// Reseteamos el IA
        aiState = AIState.corre;															// Preparamos el comportamiento inicial corriendo
        EncuentraPuntos();

    }

    void EncuentraPuntos(){                                 // Function EncuentraPuntos

        for (int i = 0; i < 7; i++){

            puntos[i] = GameObject.Find("PuntoPijo" + i).transform;

        }

    }                                                       // Fin EncuentraPuntos

    // Update is called once per frame
    public void Update()
    {

        destinoADerecha = (transform.position.z < destino.z) ? true : false;			// Comprobamos si el destino esta a la izdo. o der.

        if (destinoADerecha && !miraDerecha){

		Flip();

        }

        if (!destinoADerecha && miraDerecha){

		Flip();

        }

        tiempoEnPantalla += Time.deltaTime;

        CheckDistance();																// Miramos a que distancia del destino estamos
        States();																		// Enumeramos los estados
        UpdateAnimator();																// Actualizamos la animación

        if (enemySalud.vidaActual <= 0){												// Si no queda vida --> sale corriendo

		speed = 5f;

        }

    }                                                        // Function Update

    void FixedUpdate()																	// Function FixedUpdate
	{

    }                                                       // Fin FixedUpdate

    void Flip()                                                             // Function Flip
	{

        miraDerecha = !miraDerecha;
        transform.Rotate(Vector3.up, 180f);								//<---- Gira 0-180º

    }                                                       // Fin Flip

    private void States(){                                  // Function Estados

        switch (aiState){

			case AIState.corre:											// Si estado == "corre"

			Corre();
			break;

			case AIState.normalState:									// Si estado == "normalState"

			NormalState();
			break;

			case AIState.resetAI:										// Si estado == "resetAI"

			ResetAI();
			break;

        }

    }                                                       // Fin Estados

    void ResetAI(){                                         // Function Reset

		destino = puntos[BomboLoteria()].position;			// Escogemos un punto al azar
		aiState = AIState.corre;

    }                                                       // Function Reset

    void NormalState() {                                    // Function NormalState

        tiempoNormalState += Time.deltaTime;

        if (tiempoNormalState >= tiempoMaxNormalState){

            tiempoNormalState = 0;
            aiState = AIState.resetAI;
        }
    }                                                       // Function NormalState

    void Corre(){                                           // Function Corre

        if (!enemyAttack.descansoPegar){

            tiempoCorre += Time.deltaTime;

            Vector3 direccion = destino - transform.position;
            rigid.MovePosition(transform.position + direccion.normalized * Time.deltaTime * speed);
            anim.SetFloat("movimiento", rigid.velocity.magnitude);

            if ((distanciaDestino < 1 || tiempoCorre > tiempoMaxCorre) && !pijoFinaliza){

                Debug.Log("Cambiamos de estado");
                tiempoCorre = 0;
                hayLoteria = false;
                aiState = AIState.resetAI;

            }else if (pijoFinaliza && distanciaDestino < 1){	// Llega al punto de salida --> se va

                enemySalud.MuerteFuncion();
                Destroy(gameObject);

            }

        }

    }                                                       // Function Corre

    void CheckDistance(){                                  // Function Distancia

        distanciaDestino = Vector3.Distance(transform.position, destino);

    }                                                      // Function Distancia

    int BomboLoteria()                                      // Function Loteria con retorno de int
	{
        hayLoteria = true;

        if (enemySalud.vidaActual < 20 || tiempoEnPantalla > 10){	// Poca vida o mucho tiempo en pantalla --> escoge un punto de salida

            pijoFinaliza = true;
            numeroLoteria = Random.Range(5, 7);

        }else{

            numeroLoteria = Random.Range(0, 5);

        }

        return numeroLoteria;
    }                                                       // Function Loteria con retorno de int

    void UpdateAnimator(){                                 // Function UpdateAnimator

        anim.SetBool("Clemencia", enemyAttack.descansoPegar);

    }                                                       // Function UpdateAnimator

}                                                           // Fin Class

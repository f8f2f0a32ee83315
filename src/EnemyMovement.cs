using UnityEngine;
using System.Collections;

public class EnemyMovement : MonoBehaviour
{
	public Rigidbody rigid;                                 // Variable que lleva el Rigidbody de este componente (Villano Normal)
	private Animator anim;                                  // Variable que lleva el Animator de este componente (Determina las animaciones del personaje)
	public float speed;                                     // Variable que determina la velocidad del personaje (facilita la creación de distintos enemigos parecidos)      
    public bool canMove = true;                             // Variable bool que impide movimientos en ciertas situaciones (Esta es la regla madre para no moverse, si no es true, no le deja)
    private bool llaveCoroutine = true;                     // Variable boolean para llamar una vez a una IEnumerator
	public float fuerzaSalto;                               // Variable que determina la fuerza en vertical de este personaje (facilita la creación de distintos enemigos parecidos)      
	public bool tocaSuelo;                                  // Variable que determina si tocamos suelo (se actualiza en Jumping())
	private Vector3 dondeVa;                                // Variable que marca la posición destino del personaje
	private Vector3 dondeVaRandom;                          // Variable que marca la posición destino del personaje con un RANDOM para que todos los nodos de personajes sigan a uno mirando a distintos sitios
	private Vector3 posicion;                               // Variable que lleva la posición global del personaje
	private float dis;                                      // No se utliza
	private float distancia;                                // Variable que determina la distancia al personaje
	public Transform groundCheck;                           // Variable que lleva el Transform del personaje
	public float groundRadius = 0.2f;                       // Radio del personaje
	public LayerMask mascaraSuelo;                          // Variable que determina que en la capa de suelo se mantiene el personaje (BESTIAL)
	private EnemyAttack enemyAttack;                        // Variable que lleva el componente de comportamiento de golpeado
	private EnemySalud enemySalud;                          // Variable que lleva el componente de comportamiento de salud
	public float ataqueRate = 3f;                           // Variable que determina la "Rate" de ataque
	private bool miraDerecha;                               // Variable que determina si el personaje mira a la derecha
	private bool playerADerecha;                            // Variable que determina si el personaje esta a la derecha o no
	private Transform player;                               // Variable que lleva el Transform del Player
	private NavMeshAgent nav;                               // Variable que lleva el Nav del Agente
	private float ataqueLlave;                              // Variable que determina los ataques
	private bool zonaAtaque;                                // Variable que determina los ataque
	private bool hayLoteria;                                // Variable que determina si estamos "escogiendo una loteria dentro de las situaciones posibles" ;P (emccional)
	private int numeroLoteria;                              // Variable que almacena el resultado de la loteria emocional
	
	public bool puedePerseguir = true;                      // Variable que determina que podemso perseguir a nuestro objetivo?
    private float nrmTimer;                                 // Variable que determina el contador para comportamiento NORMAL
    private float clTimer;                                  // Variable que determina el contador para comportamiento CLOSE
    private float blTimer;                                  // Variable que determina el contador para comportamiento BLOCK
    private float aiTimer;                                  // Variable que determina el contador para comportamiento RESET
    public float changeStateTolerance = 3f;                 // Variable que determina la distancia en la que se comporta como del estado CLOSE 
    private bool initiateAI;                                // Variable que determina si iniciamos la inteligencia AI
    private bool closeCombat;                               // Variable no utilizada
    private bool checkForBlocking;                          // Variable no utilizada
    private bool blocking;                                  // Variable no utilizada
    public float normalRate = 1f;                           // Variable que determina la "Rate" de cuando esta en NormalState
    public float closeRate = 0.5f;                          // Variable que determina la "Rate" de cuando esta en CloseState
    public float blockingRate = 1.5f;                       // Variable que determina la "Rate" de cuando esta en BlockingState
    public float aiStateLife = 1f;                          // Variable que determina la "Rate" de cuando esta en EventHander (INTELIGENCIA ARTIFICIAL)
    private float clockMultiplier;                          // Variable no utilizada
    private int numberOfAttacks;                            // Variable que determina la cantidad de ataques que podemos enviar antes de Reset
	public enum AIState { closeState, normalState, resetAI } // Variables que determinan los comportamientos de ser del jugador (CLOSE), Lejos del jugador (NORMALSTATE), Reset que es cuando la Inteligencia Artificial lo decide
	public AIState aiState;                                 // Estado del personaje
    


	void Awake()                                            // Function Awake
	{                                                                                        
		player = GameObject.FindGameObjectWithTag("Player").transform;                  // Encuentralo y a esta directo
		anim = GetComponentInChildren<Animator>();                                      // Este sera el animator
		
	}
	// Use this for initialization
	void Start ()                                           // Function Start
	{
		rigid = GetComponent <Rigidbody>();                                             // El rigidbody es mio
		enemyAttack = GetComponent <EnemyAttack>();                                     // Este es el mio
		enemySalud = GetComponent<EnemySalud>();                                        // Ole este tambien es

	}
	
	// Update is called once per frame
	public void Update ()                                   // Function Update
	{

        playerADerecha = (player.position.z < transform.position.z)?true:false;

		
		
		if(playerADerecha && !miraDerecha ){

			Flip();
		}
		
		if(!playerADerecha && miraDerecha ){
			
			Flip();
		}
		

        
        CheckDistance();
        States();
		AIAgent();
		Blocking();
		Jumping();
        UpdateAnimator();

    }

	void FixedUpdate(){                                     // Function FixedUpdate

		if(!enemyAttack.descansoPegar && !enemySalud.muerto){

				Vector3 direction = dondeVa - transform.position;

				rigid.velocity = new Vector3 ( Mathf.Clamp(direction.x,-1*speed,1*speed), rigid.velocity.y, Mathf.Clamp(direction.z,-1*speed,1*speed));

		}

		anim.SetFloat("movimiento",rigid.velocity.magnitude);
		
    }                                                       // Fin FixedUpdate

    void Flip(){                                            // Function Flip
        if(!enemySalud.muerto){
			miraDerecha = !miraDerecha;
            transform.Rotate(Vector3.up, 180f);

        }
	}                                                       // Fin Flip

	public void CaeDeEsapaldas(){							//Función pública añadida a Flip (Villano Malandrín, sale de atrás)
		
		rigid.AddForce(rigid.velocity.x, fuerzaSalto, fuerzaSalto * transform.localScale.z * -1);
		
	}

	private void States(){                                  // Function Estados

		switch (aiState){

                case AIState.closeState:
                    CloseState();
                    break;

                case AIState.normalState:
                    NormalState();
                    break;

                case AIState.resetAI:
                    ResetAI();
                    break;

		}

	}                                                       // Fin Estados

	private void AIAgent() {                                // Function AiAgent


		if (initiateAI) {

			aiState = AIState.resetAI;

			float r = 0f;

			if (!hayLoteria){
				
				numeroLoteria = BomboLoteria();
				hayLoteria = true;

			}

			if (zonaAtaque){

				r -= 30;

			} else {

				r += 50;

			}

			if (numeroLoteria + r < 50) {

				Attack();

			} else {

				Movements();
			}

		}

	}                                                       // Function AiAgent

	void Attack() {                                         // Function Ataque

		if (!hayLoteria){

			numeroLoteria = BomboLoteria();
			hayLoteria = true;

		}

		if (numeroLoteria < 75) {

			Combos();
		}
	}                                                       // Function Ataque

	void Combos() {                                         // Function Combos

		if (distancia < 1.7f){

			enemyAttack.ataca = true;
		}

	}                                                       // Function Combos

	IEnumerator Espera(){

		if (llaveCoroutine) {
			
			llaveCoroutine = !llaveCoroutine;
			yield return new WaitForSeconds(2);
			llaveCoroutine = !llaveCoroutine;


		}

	}
	
	void Movements(){                                       // Function Movements


		if (!hayLoteria){
			
			numeroLoteria = BomboLoteria();
			hayLoteria = true;
			
		}

		if (numeroLoteria < 50) {
			
			dondeVa = new Vector3(player.position.x, 0f, player.position.z);
			
		} else {

			dondeVa = new Vector3(player.position.x, 0f, player.position.z) + dondeVaRandom;
				
		}



	}                                                       // Function Movements

	void ResetAI(){                                         // Function Reset

		aiTimer += Time.deltaTime;

		if (aiTimer > aiStateLife) {

			initiateAI = false;
			dondeVaRandom = new Vector3 (Random.Range (-3, 3), 0f, Random.Range (-3, 3));
			aiTimer = 0f;
			hayLoteria = false;
			numeroLoteria = BomboLoteria();

			if (numeroLoteria < 50) {	

				aiState = AIState.normalState;

			} else {
				
				aiState = AIState.closeState;
				
			}
				
		}

	}                                                       // Function Reset

	void CheckDistance() {                                  // Function Distancia

		distancia = Vector3.Distance(transform.position, player.position);

		zonaAtaque = (distancia < changeStateTolerance + .5f)?true:false;

		if (zonaAtaque) {																// Si la distancia es menor al +0.5f que marcamos en DistanciaChange

			if (aiState != AIState.resetAI) {

				aiState = AIState.closeState;

			}
		} else {
			
			if (aiState != AIState.resetAI) {
				
				aiState = AIState.normalState;
				
			}
		}

	}                                                       // Function Distancia

	void NormalState() {                                    // Function NormalState

		nrmTimer += Time.deltaTime;
		if (nrmTimer > normalRate){

			initiateAI = true;
			nrmTimer = 0f;
		}
	}                                                       // Function NormalState      



	void CloseState() {

		clTimer += Time.deltaTime;
		if (clTimer > closeRate){

			clTimer = 0f;
			initiateAI = true;
		}
	}



	void Blocking() {

	}

	void Jumping() {                                        // Function Chequeo Suelo para Peacho Salto
		tocaSuelo = Physics.CheckSphere(groundCheck.position, groundRadius, mascaraSuelo);
		
	}                                                       // Function Chequeo Suelo para Peacho Salto

	int BomboLoteria(){                                     // Function Loteria con retorno de int

		numeroLoteria = Random.Range (1, 100);
		return numeroLoteria;

	}                                                       // Function Loteria con retorno de int
	
	void UpdateAnimator() {                                 // Function UpdateAnimator

		anim.SetBool("tocaSuelo",tocaSuelo);

		anim.SetFloat("moveY",rigid.velocity.y);

	}                                                       // Function UpdateAnimator

}                                                           // Function Fin

using UnityEngine;

public class EnemyMovOso : MonoBehaviour
{
    public Vector3[] puntos;
    private Vector3 destino;
    private int distancia1;
    private int distancia2;
    private int distancia3;
    private float[] distanciaBombo;
    private float distanciaDestino;
    private float distanciaPlayer;
    private bool miraDerecha = true;
    public float speed;
    private int tipoAtaque;
    private int numeroLoteria;
    private int movimiento;
    private bool destinoADerecha;
    private bool corazonAtaque;
    public float tiempoMaxDescanso;
    public float tiempoMaxCorre;
    public float tiempoMaxAtaque;
    private float tiempoDescanso;
    private float tiempoCorre;
    private float tiempoAtaque;
    private Transform player;
    private EnemyAttack enemyAttack;
    private EnemySalud enemySalud;
    private Rigidbody rigid;
    private Animator anim;

    public enum AIState
    {
        corre, descansar, resetAI, ataque
    }

    public AIState aiState;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        enemyAttack = GetComponent<EnemyAttack>();
        enemySalud = GetComponent<EnemySalud>();
        anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Start()
    {
        puntos = new Vector3[]{ new Vector3 (0, 0, 0), new Vector3 (0, 0, -3), new Vector3 (0, 0, 3),
         new Vector3 (-3, 0, 0), new Vector3 (3, 0, 0) };
        distanciaBombo = new float[puntos.Length];
    }

    private void Update()
    {
        destinoADerecha = transform.position.z < destino.z ? true : false;
        if (destinoADerecha && !miraDerecha)
        {
            Flip();
        }
        if (!destinoADerecha && miraDerecha)
        {
            Flip();
        }

        CheckDistance();
        States();
        acualizaAnimator();
        Muerto();
    }

    private void States()
    {
        switch (aiState)
        {
            case AIState.corre:
                Corre();
                break;

            case AIState.descansar:
                Descansar();
                break;

            case AIState.resetAI:
                ResetAI();
                break;

            case AIState.ataque:
                Ataque();
                break;

            default:
                break;
        }
    }

    private void Ataque()
    {
        tiempoAtaque += Time.deltaTime;
        movimiento = 0;
        destino = player.position;

        if (tiempoAtaque < tiempoMaxAtaque)
        {
            if (distanciaPlayer < 1.2f)
            {
                tipoAtaque = 1;
                tiempoMaxAtaque = 4.8f;
                enemyAttack.comboRate = 1.1f;
            }
            else
            {
                tipoAtaque = 2;
                tiempoMaxAtaque = 1.9f;
                enemyAttack.comboRate = 1.9f;
            }
            enemyAttack.ataca = true;
        }
        else
        {
            tiempoAtaque = 0;
            aiState = AIState.descansar;
        }
    }

    private void Corre()
    {
        if (!enemyAttack.descansoPegar && !enemyAttack.estaPegando && !enemySalud.congelado)
        {
            tiempoCorre += Time.deltaTime;
            Vector3 direccion = destino - transform.position;
            rigid.MovePosition(transform.position + direccion.normalized * Time.deltaTime * speed);
            movimiento = 1;
            Debug.DrawLine(transform.position, destino, Color.cyan);
            if (distanciaDestino < 1 || tiempoCorre > tiempoMaxCorre)
            {
                tiempoCorre = 0;
                aiState = AIState.resetAI;
            }
        }
        else
        {
            movimiento = 0;
        }
    }

    private void Descansar()
    {
        tiempoDescanso += Time.deltaTime;
        movimiento = 0;
        if (tiempoDescanso >= tiempoMaxDescanso)
        {
            tiempoDescanso = 0;
            aiState = AIState.resetAI;
        }
    }

    private void ResetAI()
    {
        destino = puntos[BomboLoteria()] + player.position;
        tiempoMaxDescanso = Random.Range(1, 3);

        int eleccion = Random.Range(0, 100);
        if (eleccion < 33)
        {
            aiState = AIState.ataque;
        }
        else if (eleccion >= 33 && eleccion < 66)
        {
            aiState = AIState.corre;
        }
        else aiState = AIState.descansar;
    }

    private void CheckDistance()
    {
        distanciaDestino = Vector3.Distance(transform.position, destino);
        distanciaPlayer = Vector3.Distance(transform.position, player.position);
    }

    private int BomboLoteria()
    {
        for (int i = 0; i < puntos.Length; i++)
        {
            distanciaBombo[i] = Vector3.Distance(transform.position, puntos[i] + player.position);
        }
        System.Array.Sort(distanciaBombo);

        for (int i = 0; i < puntos.Length; i++)
        {
            if (distanciaBombo[1] == Vector3.Distance(transform.position, puntos[i] + player.position))
            {
                distancia1 = i;
            }
            if (distanciaBombo[2] == Vector3.Distance(transform.position, puntos[i] + player.position))
            {
                distancia2 = i;
            }

            if (distanciaBombo[3] == Vector3.Distance(transform.position, puntos[i] + player.position))
            {
                distancia3 = i;
            }
        }

        int lotero = Random.Range(0, 3);
        if (lotero == 0)
        {
            numeroLoteria = distancia1;
        }
        else if (lotero == 1)
        {
            numeroLoteria = distancia2;
        }
        else if (lotero == 2)
        {
            numeroLoteria = distancia3;
        }
        return numeroLoteria;
    }

    private void Flip()
    {
        miraDerecha = !miraDerecha;
        Vector3 escala = transform.localScale;
        escala.z *= -1;
        transform.localScale = escala;
    }

    private void acualizaAnimator()
    {
        anim.SetFloat("movimiento", movimiento);
        anim.SetInteger("TipoAtaque", tipoAtaque);
        anim.SetBool("CorazonAtaque", corazonAtaque);
    }

    private void Muerto()
    {
        if (enemySalud.muerto)
        {
            this.enabled = false;
        }
    }
}

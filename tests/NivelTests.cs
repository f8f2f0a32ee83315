// Pruebas del nivel, "Escena1", con los comandos del ejemplo.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class NivelTests : PruebaJuego
{
	static PlayerSalud Salud => Objeto<PlayerSalud>("Player");
	static PlayerMovement Jugador => Objeto<PlayerMovement>("Player");

	// Avanza fotogramas hasta que se cumple la condición o pasan los segundos.
	static bool Hasta(Func<bool> condicion, float segundos){
		for(int i = 0; i < segundos / Engine.FrameTime && !condicion(); i++) Engine.Step();
		return condicion();
	}

	// Nivel 0 con el prefab k de Instanciador (0 villano .. 5 matarife), retocado, en lugar del villano.
	GameObject Aparece(int k, Action<GameObject> retoque = null){
		Nivel(0);
		Instanciador instanciador = Objeto<Instanciador>("Instanciador");
		instanciador.EnemigoAInstanciar[0] = instanciador.EnemigoAInstanciar[k];
		retoque?.Invoke(instanciador.EnemigoAInstanciar[0]);
		Jugar("wait 0.04");  // aparece y arranca
		return Enemigos().Single();
	}

	// La partida guardada, leída por el juego al arrancar de nuevo.
	EstadoJuego Guardado(){
		Arrancar();
		return EstadoJuego.estadoJuego;
	}

	public class Contador : MonoBehaviour {
		public int veces;
		void PersonajeMuerto(Notification n){ veces++; }
	}

	[Fact]
	public void MueveYSalta(){
		Nivel(0);
		Transform t = Jugador.transform;
		AudioSource voz = Jugador.GetComponent<AudioSource>();
		Jugar("axis Horizontal -1;wait 0.5");
		Assert.Equal(-2f, t.position.z, 2);
		Assert.Equal(-1f, (t.rotation * Vector3.forward).z, 2);
		Assert.True(voz.clip.name == "Pasos" && voz.isPlaying);
		Jugar("axis Horizontal 0;axis Vertical 1;wait 0.5");
		Assert.Equal(-2f, t.position.x, 2);
		Vector3 antes = t.position;
		Jugar("axis Horizontal -1;wait 0.5");
		Assert.Equal(2f, Vector3.Distance(antes, t.position), 2);
		Jugar("axis Horizontal 1;axis Vertical 0;wait 0.1");
		Assert.Equal(1f, (t.rotation * Vector3.forward).z, 2);

		Jugar("axis Horizontal 0;press Salta;wait 0.2");
		Assert.True(t.position.y > 0.5f);
		Assert.Equal("Salto", voz.clip.name);
		Jugar("press Salta;wait 1.2");    // en el aire no vuelve a saltar
		Assert.Equal(0f, t.position.y);
		Jugar("hold Salta;wait 0.2");
		Assert.True(t.position.y > 0.5f);
		Jugar("wait 1.5");                // mantenerlo no repite el salto
		Assert.Equal(0f, t.position.y);
	}

	[Fact]
	public void GolpeaYSumaPuntos(){
		EnemySalud villano = Aparece(0).GetComponent<EnemySalud>();
		PlayerAttack ataque = Objeto<PlayerAttack>("Player");
		Jugar("hold Golpe");
		Assert.True(Hasta(() => villano.vidaActual < 60, 5));
		Assert.Equal(50f, villano.vidaActual);
		Image icono = Objeto<Image>("EnemigoImage");
		Assert.True(icono.enabled && icono.sprite.name == "IconoVillano");
		Assert.Equal("Villano", Texto("EnemigoNombre "));
		Assert.Equal(50f, Objeto<Slider>("EnemigoSaludSlider ").value);
		Assert.Equal("10", Texto("PuntuacionMarcador"));

		// 10 por golpe, 20 con el acierto 3 o más del combo, hasta matarlo.
		bool doble = false;
		for(int f = 0; f < 500 && !villano.muerto; f++){
			float vida = villano.vidaActual;
			int acierto = ataque.acierto;
			Engine.Step();
			if(villano.vidaActual < vida){
				Assert.Equal(acierto >= 3 ? 20f : 10f, vida - villano.vidaActual);
				doble |= acierto >= 3;
			}
		}
		Assert.True(villano.muerto && doble);
		float muerto = villano.vidaActual;
		string puntos = Texto("PuntuacionMarcador");
		Jugar("wait 2");
		Assert.Equal(muerto, villano.vidaActual);
		Assert.Equal(puntos, Texto("PuntuacionMarcador"));
	}

	[Fact]
	public void GolpeEnElAireYArmado(){
		// Un villano que se queda donde aparece.
		EnemySalud villano = Aparece(0, v => v.GetComponent<EnemyMovement>().enabled = false).GetComponent<EnemySalud>();
		Vector3 p = villano.transform.position;
		// El jugador se pone 1 m delante de él, fuera de su "suelo".
		CrossPlatformInputManager.SetAxis("Vertical", -p.x / 4f);
		Jugar("wait 1;axis Vertical 0;axis Horizontal 1");
		Engine.Run((p.z - 1f) / 4f);
		Jugar("axis Horizontal 0;press Salta;wait 0.02;hold Golpe");
		Assert.True(Hasta(() => villano.vidaActual < 60, 0.5f));
		Assert.Equal(40f, villano.vidaActual);
		Assert.Equal(3f, villano.tiempoCongelao);  // acierto 4
		Jugador.estaArmado = true;  // como lo deja Recoger
		Jugador.damageArma = 30;
		Assert.True(Hasta(() => villano.vidaActual < 40, 4));
		Assert.Equal(10f, villano.vidaActual);
	}

	[Fact]
	public void ApareceLaTablaDelNivel(){
		Nivel(3);
		Assert.Equal("Nivel 3\n3/0", Texto("NivelText"));
		Assert.Empty(Enemigos());
		Vector3[] apariciones = { new Vector3(0, 0, 6), new Vector3(2, 0, 7), new Vector3(-2, 0, 7) };
		string[] nombres = { "Villano", "Normalon", "Gordon" };
		for(int i = 0; i < nombres.Length; i++){
			Assert.True(Hasta(() => Enemigos().Length > i, 2.1f));
			GameObject nuevo = Enemigos().Last();
			Assert.Equal(nombres[i] + "(Clone)", nuevo.name);
			Assert.Contains(apariciones, a => Vector3.Distance(a, nuevo.transform.position) < 0.1f);
			Jugar("wait 1.9");
			Assert.Equal(i + 1, Enemigos().Length);  // uno cada 2 s
		}
	}

	[Fact]
	public void FormulaPasadoElNivel16(){
		Nivel(17);
		Assert.Equal("Nivel 17\n17/0", Texto("NivelText"));
		Objeto<Instanciador>("Instanciador").tiempoInstanciados = Engine.FrameTime;
		Jugar("wait 3");
		string[] nombres = { "Villano", "Malandrin", "Normalon", "Gordon", "Pijo", "Matarife" };
		Assert.Equal(new[]{ 3, 3, 3, 3, 2, 3 }, nombres.Select(n => Enemigos().Count(e => e.name == n + "(Clone)")));
	}

	[Fact]
	public void CadaEnemigoSeMueve(){
		// Los que pelean se acercan y pegan al jugador quieto.
		foreach(int k in new[]{ 0, 1, 2, 3, 5 }){
			GameObject enemigo = Aparece(k);
			Assert.True(Hasta(() => Salud.vidaActual < 100, 6), enemigo.name);
			Assert.True(Vector3.Distance(enemigo.transform.position, Jugador.transform.position) < 2f, enemigo.name);
		}
		// El pijo corre entre los PuntoPijo, no pega y a los 10 s se va por una salida.
		GameObject pijo = Aparece(4);
		Vector3[] puntos = Enumerable.Range(0, 5).Select(i => GameObject.Find("PuntoPijo" + i).transform.position).ToArray();
		bool[] visto = new bool[puntos.Length];
		Vector3 ultima = pijo.transform.position;
		for(int f = 0; f < 1500 && pijo; f++){
			ultima = pijo.transform.position;
			for(int i = 0; i < puntos.Length; i++) visto[i] |= Vector3.Distance(puntos[i], ultima) < 1f;
			Engine.Step();
		}
		Assert.False(pijo);
		Assert.True(Time.time > 10f);
		Assert.True(visto.Count(v => v) >= 2);
		Assert.InRange(Mathf.Abs(ultima.z), 13f, 16f);
		Assert.Equal(100f, Salud.vidaActual);
		Assert.Equal("Nivel 0\n1/1", Texto("NivelText"));
	}

	[Fact]
	public void PijoHeridoSeVaAntes(){
		Aparece(4, p => p.GetComponent<EnemySalud>().vidaInicial = 15);  // ya por debajo de 20
		Assert.True(Hasta(() => Enemigos().Length == 0, 9.5f));
	}

	[Fact]
	public void GolpeEnemigoYDerribo(){
		Nivel(5);
		PlayerInputs entradas = Objeto<PlayerInputs>("Player");
		Assert.True(Hasta(() => Salud.vidaActual < 100, 10));
		Assert.Equal(92f, Objeto<Slider>("PlayerSaludSlider").value);  // 5 + 5 × 0.4 + 1
		Assert.Equal(Salud.colorFlaseado.a, Objeto<Image>("DamageImage").color.a);
		Assert.False(entradas.enabled);
		Assert.False(Jugador.caeDeEspalda);
		Jugar("wait 0.42");
		Assert.True(entradas.enabled);
		Assert.True(Objeto<Image>("DamageImage").color.a < Salud.colorFlaseado.a);

		// Un golpe armado es de acierto 4: derriba 2 s sin poder moverse.
		UnityEngine.Object.FindObjectOfType<EnemyDoDamage>().estaArmado = true;  // el que acaba de pegar
		Assert.True(Hasta(() => Jugador.caeDeEspalda, 10));
		Vector3 caido = Jugador.transform.position;
		Jugar("axis Horizontal -1;wait 1.9");
		Assert.Equal(caido, Jugador.transform.position);
		Jugar("wait 0.2");
		Assert.False(Jugador.caeDeEspalda);
		Assert.True(Jugador.transform.position.z < caido.z);
	}

	[Fact]
	public void CorazonDelMatarife(){
		EnemyAttack matarife = Aparece(5).GetComponent<EnemyAttack>();
		VelocidadProyectil Lanza(){
			matarife.ataca = true;
			Assert.True(Hasta(() => UnityEngine.Object.FindObjectOfType<VelocidadProyectil>() != null, 0.5f));
			return UnityEngine.Object.FindObjectOfType<VelocidadProyectil>();
		}
		// Lanzado mientras el jugador se aparta, no le da y se va a los 3 s.
		Jugar("axis Vertical 1");
		VelocidadProyectil corazon = Lanza();
		Jugar("wait 1.5;axis Vertical 0;wait 1.3");
		Assert.True(corazon);
		Jugar("wait 0.3");
		Assert.False(corazon);
		Assert.Equal(100f, Salud.vidaActual);
		// Quieto, el siguiente le da: 10 y derribo.
		corazon = Lanza();
		Assert.True(Hasta(() => Salud.vidaActual < 100, 3));
		Assert.Equal(90f, Salud.vidaActual);
		Assert.True(Jugador.caeDeEspalda);
		Assert.False(corazon);
	}

	[Fact]
	public void MuerteYRepetirNivel(){
		Nivel(2, 40);
		Contador contador = new GameObject("Contador").AddComponent<Contador>();
		NotificationCenter.DefaultCenter().AddObserver(contador, "PersonajeMuerto");
		Assert.True(Hasta(() => Salud.vidaActual <= 0, 60));
		float vida = Salud.vidaActual;
		Assert.True(Hasta(() => Salud.vidaActual < vida, 5));  // más golpes
		Jugar("wait 1");
		Assert.StartsWith("Estas muerto! \n \nTus puntos disponibles: 40 ", Texto("TextoSuperaNivel"));
		Assert.Equal(1, contador.veces);

		Jugar("click BotonSuperaNivel;wait 0.1");
		Assert.Equal("Nivel 2\n3/0", Texto("NivelText"));
		Assert.Equal("40", Texto("PuntuacionMarcador"));
		Assert.Equal(100f, Salud.vidaActual);
		EstadoJuego guardado = Guardado();
		Assert.Equal(2, guardado.nivel);
		Assert.Equal(40, guardado.puntosGanados);
	}

	[Fact]
	public void SuperaNivelYPasaAlSiguiente(){
		EnemySalud villano = Aparece(0).GetComponent<EnemySalud>();
		Jugar("hold Golpe");
		Assert.True(Hasta(() => villano.muerto, 10));
		Jugar("release Golpe");
		int puntos = EstadoJuego.estadoJuego.puntosGanados;
		float vida = Salud.vidaActual;
		Jugar("wait 3");
		Assert.StartsWith("Enhorabuena! has superado el nivel 0\n", Texto("TextoSuperaNivel"));
		Assert.Equal(vida, Salud.vidaActual);  // el muerto ya no pega

		Jugar("click BotonSuperaNivel;wait 0.1");
		Assert.Equal((puntos + 20).ToString(), Texto("PuntuacionMarcador"));
		Assert.Equal("Nivel 1\n2/0", Texto("NivelText"));
		Assert.Equal("Malandrin(Clone)", Enemigos().Single().name);
		EstadoJuego guardado = Guardado();
		Assert.Equal(1, guardado.nivel);
		Assert.Equal(puntos + 20, guardado.puntosGanados);
	}

	[Fact]
	public void CamaraSigueAlJugador(){
		Nivel(0);
		Transform camara = Objeto<CamaraSeguimiento>("Main Camera").transform;
		Jugar("axis Horizontal -1;wait 0.4");
		Assert.Equal(0f, camara.position.z);  // dentro del margen
		Jugar("wait 1.1");
		Assert.InRange(camara.position.z, Jugador.transform.position.z + 1, -3);
		Jugar("wait 4");
		Assert.Equal(new Vector3(-8, 3, -10), camara.position);  // su límite
	}
}

// Hace la parte del motor: construye en código las dos escenas y sus prefabs, como los guardarían
// los archivos de escena, y las registra en el orden de compilación (0 el menú, 1 "Escena1").
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Escenas
{
	public const int CapaSuelo = 8, CapaEnemigos = 9;
	public static AudioMixer mezclador;

	public static void Registrar(){
		mezclador = new AudioMixer("MusicaVolumen", "EfectosVolumen");
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Escena1", Nivel);
	}

	// ---------------- Escena 0: el menú ----------------

	static void Menu(){
		Objeto("EstadoJuego").AddComponent<EstadoJuego>();
		Objeto("CargaInicialValores").AddComponent<CargaInicialValores>().mezcladorMaster = mezclador;
		Objeto("ComprobadorInicio").AddComponent<ComprobadorInicio>();
		Transform canvas = Ui("Canvas", null).transform;

		BarraLoading carga = Objeto("Carga", canvas).AddComponent<BarraLoading>();
		carga.gameObject.AddComponent<AudioSource>();
		carga.sonidoCampana = Clip("Campana");
		carga.sonidoGrito = Clip("Grito");
		carga.sonidoClick = Clip("Click");
		carga.imagenFondoCarga = Imagen("ImagenCarga", canvas).gameObject;
		carga.barraCarga = Barra("BarraCarga", canvas, 0, 1);
		carga.textoInfo = Texto("TextoCarga", canvas);
		carga.botonContinua = Boton("BotonContinua", canvas, carga.SonidoClick);
		foreach(Component c in new Component[]{ carga.barraCarga, carga.textoInfo, carga.botonContinua }){
			c.gameObject.SetActive(false);
		}
		carga.imagenFondoCarga.SetActive(false);

		GameObject config = Ui("PanelConfig", canvas);
		PanelConfig panelConfig = config.AddComponent<PanelConfig>();
		panelConfig.panelConfig = (RectTransform)config.transform;
		MezcladorSonido mezcladorSonido = config.AddComponent<MezcladorSonido>();
		mezcladorSonido.mezcladorMaster = mezclador;
		panelConfig.volumenMusica = Barra("SliderMusica", config.transform, -80, 0, mezcladorSonido.SetMusicaVolumen);
		panelConfig.volumenFX = Barra("SliderEfectos", config.transform, -80, 0, mezcladorSonido.SetEfectosVolumen);
		BotonMenu("BotonCerrarConfig", config.transform, panelConfig.CerrarPanelConfig);
		config.SetActive(false);

		GameObject dialogo = Ui("PanelInfo", canvas);
		Texto("TituloInfo", dialogo.transform);
		Texto("TextoInfo", dialogo.transform);
		Button confirmar = BotonMenu("BotonConfirmar", dialogo.transform);
		Button atras = BotonMenu("BotonAtras", dialogo.transform);
		dialogo.SetActive(false);
		InfoAccion infoSalir = Info("InfoSalir", "salir", "Salir", "Quieres salir del juego?", dialogo, confirmar, atras);
		infoSalir.salir = config;
		InfoAccion infoReset = Info("InfoReset", "resetDatos", "Borrar partida", "Quieres borrar la partida guardada?", dialogo, confirmar, atras);

		CambiaPaneles paginas = Objeto("Paginas", canvas).AddComponent<CambiaPaneles>();
		paginas.panel = new RectTransform[3];
		paginas.luces = new RectTransform[3];
		for(int i = 0; i < paginas.panel.Length; i++){
			paginas.panel[i] = (RectTransform)Texto("Pagina" + (i + 1), paginas.transform, "Pagina " + (i + 1)).transform;
			paginas.luces[i] = Imagen("Luz" + (i + 1), paginas.transform).rectTransform;
		}

		BotonMenu("BotonJugar", canvas, carga.CargarNivel01);
		BotonMenu("BotonOpciones", canvas, panelConfig.AbrirPanelConfig);
		BotonMenu("BotonSalir", canvas, infoSalir.EncenderPanelInfo);
		BotonMenu("BotonReset", canvas, infoReset.EncenderPanelInfo);
		BotonMenu("BotonSiguiente", canvas, paginas.SubePanel);
		BotonMenu("BotonAnterior", canvas, paginas.BajaPanel);
	}

	static InfoAccion Info(string nombre, string accion, string titulo, string mensaje, GameObject dialogo, Button confirmar, Button atras){
		InfoAccion info = Objeto(nombre).AddComponent<InfoAccion>();
		info.accion = accion;
		info.titulo = titulo;
		info.mensaje = mensaje;
		info.panelInfoGeneral = (RectTransform)dialogo.transform;
		info.confirmar = confirmar;
		info.atras = atras;
		return info;
	}

	// Un botón del menú suena al pulsarlo (Sonidos) y luego hace su acción.
	static Button BotonMenu(string nombre, Transform padre, params UnityAction[] acciones){
		Button boton = Boton(nombre, padre);
		boton.gameObject.AddComponent<AudioSource>();
		Sonidos sonidos = boton.gameObject.AddComponent<Sonidos>();
		sonidos.sonidoClick = Clip("Click");
		boton.onClick.AddPersistentListener(sonidos.SonidoClick);
		foreach(UnityAction accion in acciones){
			boton.onClick.AddPersistentListener(accion);
		}
		return boton;
	}

	// ---------------- Escena 1: "Escena1", el nivel ----------------

	static void Nivel(){
		GameObject suelo = Objeto("Suelo");
		suelo.layer = CapaSuelo;
		Caja(suelo, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60), false);

		Transform hud = Ui("CanvasHUD", null).transform;
		Barra("PlayerSaludSlider", hud, 0, 100);
		Imagen("DamageImage", hud).color = Color.clear;
		Texto("PuntuacionMarcador", hud);
		Texto("MiOroText", hud);
		Texto("NivelText", hud);
		Imagen("EnemigoImage", hud);
		Texto("EnemigoNombre ", hud);
		Barra("EnemigoSaludSlider ", hud, 0, 100);

		// Instanciador va antes que Puntuacion: su Start le da el número de enemigos antes de que
		// Puntuacion escriba "NivelText".
		Instanciador instanciador = Objeto("Instanciador").AddComponent<Instanciador>();
		instanciador.tiempoInstanciados = 2f;
		instanciador.EnemigoAInstanciar = new GameObject[]{ Villano("Villano", 60), Villano("Malandrin", 80), Normalon(), Gordon(), Pijo(), Matarife() };
		Objeto("Aparicion1", instanciador.transform, 0, 0, 6);
		Objeto("Aparicion2", instanciador.transform, 2, 0, 7);
		Objeto("Aparicion3", instanciador.transform, -2, 0, 7);

		Puntuacion puntuacion = Objeto("Puntuacion").AddComponent<Puntuacion>();
		GameObject cartel = Ui("PanelSuperaNivel", hud);
		Texto("TextoSuperaNivel", cartel.transform);
		Boton("BotonSuperaNivel", cartel.transform, puntuacion.ApagarCartel);

		Pausa<PauseySonido>("BotonPausa", "PanelPausa", "BotonReanudar", hud).mezcladorMaster = mezclador;
		Pausa<PauseSimple>("BotonAyuda", "PanelAyuda", "BotonCerrarAyuda", hud);

		Jugador();
		float[] x = { 3, -3, 3, -3, 0, 0, 0 };
		float[] z = { 3, 3, -3, -3, 0, 15, -15 };
		for(int i = 0; i < x.Length; i++){
			Objeto("PuntoPijo" + i, null, x[i], 0, z[i]);
		}

		CamaraSeguimiento camara = Objeto("Main Camera", null, -8, 3, 0).AddComponent<CamaraSeguimiento>();
		camara.margenX = 10;
		camara.margenZ = 2;
		camara.speed = 2;
		camara.minimos = new Vector3(-8, 0, -10);
		camara.maximos = new Vector3(-8, 0, 10);

		GameObject moneda = Objeto("Moneda", null, 0, 0.5f, 2);
		moneda.AddComponent<Rigidbody>();
		Caja(moneda, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), false);
		moneda.AddComponent<Monedas>().puntosDa = 5;

		Arma("Bate", 30, false, 0).transform.position = new Vector3(0, 0, -3);
		Tienda();
	}

	// Una pausa: su botón enciende el panel, inactivo al empezar; el botón del panel lo apaga.
	static T Pausa<T>(string nombreBoton, string nombrePanel, string nombreCerrar, Transform hud) where T : MonoBehaviour{
		GameObject panel = Ui(nombrePanel, hud);
		T pausa = panel.AddComponent<T>();
		Boton(nombreCerrar, panel.transform, () => pausa.SendMessage("Apagar"));
		panel.SetActive(false);
		Boton(nombreBoton, hud, () => panel.SetActive(true));
		return pausa;
	}

	static void Jugador(){
		GameObject jugador = Cuerpo("Player", "Player", 0);
		jugador.AddComponent<PlayerInputs>();
		PlayerMovement movimiento = jugador.AddComponent<PlayerMovement>();
		movimiento.speed = 4f;
		movimiento.fuerzaSalto = 6f;
		movimiento.groundCheck = Objeto("GroundCheck", jugador.transform).transform;
		movimiento.mascaraSuelo = 1 << CapaSuelo;
		movimiento.mascaraEnemigo = 1 << CapaEnemigos;
		PlayerSalud salud = jugador.AddComponent<PlayerSalud>();
		salud.damageClip = Clip("Herido");
		salud.muerteClip = Clip("Muerte");
		Ataque(jugador.AddComponent<PlayerAttack>(), 5);
		// Sin choques sólidos en el motor sustituto, un enemigo puede quedar encima del jugador:
		// su golpe alcanza también ahí.
		BoxCollider golpe = Golpe<DoDamage>(jugador).GetComponent<BoxCollider>();
		golpe.center = new Vector3(0, 0, -0.3f);
		golpe.size = new Vector3(1.2f, 1f, 1.2f);
		Objeto("PuntoAgarrePlayer", jugador.transform, 0, 1, 0.4f);
	}

	// Un personaje: Rigidbody, CapsuleCollider, Animator y AudioSource con su AudioControl.
	static GameObject Cuerpo(string nombre, string etiqueta, int capa){
		GameObject cuerpo = Objeto(nombre);
		cuerpo.tag = etiqueta;
		cuerpo.layer = capa;
		cuerpo.AddComponent<Rigidbody>();
		CapsuleCollider capsula = cuerpo.AddComponent<CapsuleCollider>();
		capsula.center = new Vector3(0, 1, 0);
		capsula.radius = 0.4f;
		Animator animador = cuerpo.AddComponent<Animator>();
		animador.AddEvent("Attack", "OpenDamageCollider");
		animador.AddFinalState("muerto");  // de la muerte no se sale: ya no pega
		AudioControl audio = cuerpo.AddComponent<AudioControl>();
		audio.altavoz = cuerpo.AddComponent<AudioSource>();
		audio.clipPasos = Clip("Pasos");
		audio.clipSalto = Clip("Salto");
		audio.clipEsfuerzo = Clip("Esfuerzo");
		audio.clipHerido = Clip("Herido");
		audio.clipMuerte = Clip("Muerte");
		audio.clipMoneditas = Clip("Moneditas");
		return cuerpo;
	}

	static void Ataque(EnemyAttack ataque, int maxAciertoCombo){
		ataque.tiempoCombo = 1f;
		ataque.maxAciertoCombo = maxAciertoCombo;
		ataque.comboRate = 0.3f;
		ataque.cierreAutomaticoDamage = true;
	}

	// El "DamageCollider" delante del personaje: un trigger con el script que hace daño.
	static T Golpe<T>(GameObject cuerpo) where T : MonoBehaviour{
		GameObject golpe = Objeto("DamageCollider", cuerpo.transform, 0, 1, 0.7f);
		Caja(golpe, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
		return golpe.AddComponent<T>();
	}

	static GameObject Enemigo(string nombre, float vida, int puntos, bool puedeMorir, Type movimiento){
		GameObject enemigo = Cuerpo(nombre, "Enemigo", CapaEnemigos);
		EnemySalud salud = enemigo.AddComponent<EnemySalud>();
		salud.nombreEnemigo = nombre;
		salud.icon = new Sprite("Icono" + nombre);
		salud.vidaInicial = vida;
		salud.daPuntos = puntos;
		salud.puedeMorir = puedeMorir;
		salud.tiempoDescansoPegar = 1f;
		Ataque(enemigo.AddComponent<EnemyAttack>(), 4);
		Golpe<EnemyDoDamage>(enemigo).damage = 5;
		enemigo.AddComponent(movimiento);
		return enemigo;
	}

	static GameObject Villano(string nombre, float vida){
		GameObject villano = Enemigo(nombre, vida, 10, true, typeof(EnemyMovement));
		EnemyMovement movimiento = villano.GetComponent<EnemyMovement>();
		movimiento.speed = 2f;
		movimiento.groundCheck = Objeto("GroundCheck", villano.transform).transform;
		movimiento.mascaraSuelo = 1 << CapaSuelo;
		movimiento.changeStateTolerance = 1.5f;
		return Engine.Prefab(villano);
	}

	static GameObject Normalon(){
		GameObject normalon = Enemigo("Normalon", 60, 15, true, typeof(EnemyMovCani));
		EnemyMovCani movimiento = normalon.GetComponent<EnemyMovCani>();
		movimiento.speed = 2f;
		movimiento.tiempoMaxCorre = 3f;
		movimiento.tiempoMaxAtaque = 2f;
		return Engine.Prefab(normalon);
	}

	static GameObject Gordon(){
		GameObject gordon = Enemigo("Gordon", 100, 20, true, typeof(EnemyMovementsGorda));
		gordon.GetComponent<Animator>().AddEvent("TopaGorda", "OpenDamageCollider");
		EnemyMovementsGorda movimiento = gordon.GetComponent<EnemyMovementsGorda>();
		movimiento.speed = 4f;
		movimiento.factorDest = 1.5f;
		movimiento.tiempoMaxTopazo = 3f;
		return Engine.Prefab(gordon);
	}

	static GameObject Pijo(){
		GameObject pijo = Enemigo("Pijo", 40, 25, false, typeof(EnemyMovementsPijo));
		EnemyMovementsPijo movimiento = pijo.GetComponent<EnemyMovementsPijo>();
		movimiento.speed = 3f;
		movimiento.puntos = new Transform[7];
		movimiento.tiempoMaxNormalState = 1f;
		movimiento.tiempoMaxCorre = 4f;
		return Engine.Prefab(pijo);
	}

	static GameObject Matarife(){
		GameObject matarife = Enemigo("Matarife", 120, 30, true, typeof(EnemyMovOso));
		matarife.GetComponent<Animator>().AddEvent("Attack", "LanzaCorazon");
		EnemyMovOso movimiento = matarife.GetComponent<EnemyMovOso>();
		movimiento.speed = 2f;
		movimiento.tiempoMaxCorre = 3f;
		movimiento.tiempoMaxAtaque = 2f;
		Objeto("Corazon", matarife.transform, 0, 1.5f, 0);
		Objeto("Disparador", matarife.transform, 0, 1.5f, 0.8f);

		GameObject corazon = Objeto("ProyectilCorazon");
		corazon.AddComponent<Rigidbody>().useGravity = false;
		Caja(corazon, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), true);
		VelocidadProyectil proyectil = corazon.AddComponent<VelocidadProyectil>();
		proyectil.velocidad = 6f;
		proyectil.tiempoVida = 3f;
		proyectil.damage = 10;
		matarife.AddComponent<InstanciadorProyectil>().proyectil = Engine.Prefab(corazon);
		return Engine.Prefab(matarife);
	}

	// Un arma (o una poción) con Recoger: Rigidbody y dos BoxCollider, el segundo un trigger.
	static GameObject Arma(string nombre, int damage, bool pocion, int salud){
		GameObject arma = Objeto(nombre);
		arma.tag = "Arma";
		arma.AddComponent<Rigidbody>();
		Caja(arma, new Vector3(0, 0.1f, 0), new Vector3(0.2f, 0.2f, 0.8f), false);
		Caja(arma, new Vector3(0, 0.5f, 0), Vector3.one, true);
		Recoger recoger = arma.AddComponent<Recoger>();
		recoger.nombre = nombre;
		recoger.descripcion = "Descripcion de " + nombre;
		recoger.imagen = new Sprite("Imagen" + nombre);
		recoger.tipoArma = pocion ? 0 : 1;
		recoger.damageArma = damage;
		recoger.aumentaSalud = salud;
		recoger.peredecedero = pocion;
		recoger.tiempoRecoger = 0.5f;
		return arma;
	}

	// "CanvasTienda" va antes que Armeria: sus ObjetoTienda arrancan antes de que Armeria la apague.
	static void Tienda(){
		Transform tienda = Ui("CanvasTienda", null).transform;
		GameObject info = Ui("PanelInfoTienda", tienda);
		foreach(string nombre in new[]{ "TextNombreArma", "TextDescripcion", "TextDamageInfo", "TextSaludInfo " }){
			Texto(nombre, info.transform);
		}
		Image imagenGrande = Imagen("ImagenGrande", info.transform);
		Button confirmar = Boton("BotonComprar", info.transform);
		Texto("TextoComprar", confirmar.transform);
		Button volver = Boton("BotonVolver", info.transform);
		Text noExito = Texto("PanelNoExito", info.transform);

		GameObject[] objetos = { Engine.Prefab(Arma("Espada", 40, false, 0)), Engine.Prefab(Arma("Pocion", 0, true, 30)) };
		int[] precios = { 50, 20 };
		for(int i = 0; i < objetos.Length; i++){
			GameObject hueco = Ui("Hueco" + objetos[i].name, tienda);
			ObjetoTienda objeto = hueco.AddComponent<ObjetoTienda>();
			objeto.identificacion = i;
			objeto.valorArma = precios[i];
			objeto.arma = objetos[i];
			Imagen("ImagenDatos", hueco.transform);
			objeto.imagenPequeña = Imagen("ImagenPequena" + objetos[i].name, hueco.transform);
			objeto.valorTexto = Texto("Precio" + objetos[i].name, hueco.transform);
			objeto.imagenGrande = imagenGrande;
			objeto.panelInfoPrincipal = (RectTransform)info.transform;
			objeto.panelNoExito = noExito;
			objeto.confirmar = confirmar;
			objeto.volver = volver;
			Boton("Boton" + objetos[i].name, hueco.transform, objeto.pasarPanelInfo);
		}

		GameObject compras = Ui("PanelComprasIAP", tienda);
		IAP_PanelCompra panelCompra = compras.AddComponent<IAP_PanelCompra>();
		panelCompra.miOro = Texto("TextoOro", compras.transform);
		compras.AddComponent<AudioSource>().clip = Clip("Caja");
		PeticionCompra peticion = compras.AddComponent<PeticionCompra>();
		UnityAction[] peticiones = { peticion.PeticionCompraUno, peticion.PeticionCompraDos, peticion.PeticionCompraTres, peticion.PeticionCompraCuatro };
		for(int i = 0; i < peticiones.Length; i++){
			Boton("BotonCompra" + (i + 1), compras.transform, peticiones[i]);
		}
		compras.SetActive(false);
		Objeto("Purchaser").AddComponent<Purchaser>();

		GameObject zona = Objeto("Armeria", null, 0, 0, -8);
		Caja(zona, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
		Armeria armeria = zona.AddComponent<Armeria>();
		armeria.panelComprasIAP = compras;
		Boton("BotonCerrarIAP", compras.transform, armeria.CerrarComprasIAP);
		Boton("BotonSalirTienda", tienda, armeria.SalirTienda);
		Boton("BotonComprasIAP", tienda, armeria.AbrirComprasIAP);
	}

	// ---------------- Ayudas ----------------

	static GameObject Objeto(string nombre, Transform padre = null, float x = 0, float y = 0, float z = 0){
		GameObject objeto = new GameObject(nombre);
		objeto.transform.parent = padre;
		objeto.transform.localPosition = new Vector3(x, y, z);
		return objeto;
	}

	static GameObject Ui(string nombre, Transform padre){
		GameObject objeto = new GameObject(nombre, typeof(RectTransform));
		objeto.transform.parent = padre;
		return objeto;
	}

	static Text Texto(string nombre, Transform padre, string texto = ""){
		Text t = Ui(nombre, padre).AddComponent<Text>();
		t.text = texto;
		return t;
	}

	static Image Imagen(string nombre, Transform padre){
		return Ui(nombre, padre).AddComponent<Image>();
	}

	static Button Boton(string nombre, Transform padre, params UnityAction[] acciones){
		Button boton = Ui(nombre, padre).AddComponent<Button>();
		foreach(UnityAction accion in acciones){
			boton.onClick.AddPersistentListener(accion);
		}
		return boton;
	}

	static Slider Barra(string nombre, Transform padre, float minimo, float maximo, UnityAction<float> cambio = null){
		Slider barra = Ui(nombre, padre).AddComponent<Slider>();
		barra.minValue = minimo;
		barra.maxValue = maximo;
		if(cambio != null){
			barra.onValueChanged.AddPersistentListener(cambio);
		}
		return barra;
	}

	static void Caja(GameObject objeto, Vector3 centro, Vector3 tamano, bool trigger){
		BoxCollider caja = objeto.AddComponent<BoxCollider>();
		caja.center = centro;
		caja.size = tamano;
		caja.isTrigger = trigger;
	}

	static AudioClip Clip(string nombre){
		return new AudioClip(nombre, 0.5f);
	}
}

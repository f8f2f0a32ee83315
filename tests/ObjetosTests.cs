// Pruebas de monedas, armas, tienda, compras IAP, pausa y partida guardada, por las escenas del ejemplo.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ObjetosTests : PruebaJuego
{
	// Del origen a la tienda (z = -8): se abre al entrar en su zona, antes de que llegue el villano.
	const string ALaTienda = "axis Horizontal -1;wait 1.7;axis Horizontal 0";
	static readonly string[] productos = { "compra_primera", "compra_segunda", "compra_tercera", "compra_cuarta" };

	static Transform Agarre { get { return GameObject.Find("PuntoAgarrePlayer").transform; } }

	static string[] EnLaMano(){
		return Agarre.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name).ToArray();
	}


	class Guardado { public int puntosGanados; }

	int PuntosGuardados(){
		return JsonUtility.FromJson<Guardado>(File.ReadAllText(Path.Combine(carpeta, "misdatos.dat"))).puntosGanados;
	}

	[Fact]
	public void RecogeMoneda(){
		Nivel();
		AudioSource altavoz = Objeto<AudioControl>("Player").altavoz;
		// La moneda está en z = 2: se toca a los 0.35 s, antes de que llegue el villano.
		Jugar("axis Horizontal 1;wait 0.5;axis Horizontal 0");
		Assert.Equal("5", Texto("PuntuacionMarcador"));
		Assert.Null(GameObject.Find("Moneda"));
		Assert.Equal("Moneditas", altavoz.clip.name);
		Assert.True(altavoz.isPlaying);

		// Sin tocarla, se va sola a los 10 s.
		Nivel();
		Jugar("wait 9.9");
		Assert.NotNull(GameObject.Find("Moneda"));
		Jugar("wait 0.1");
		Assert.Null(GameObject.Find("Moneda"));
	}

	[Fact]
	public void RecogeArmaDelSuelo(){
		// Con la espada de la tienda en la mano, vuelve sobre el bate (z = -3); todo antes de que llegue el villano.
		Nivel(0, 50);
		Jugar(ALaTienda + ";click BotonEspada;click BotonComprar;click BotonSalirTienda;axis Horizontal 1;wait 1.1;axis Horizontal 0");
		GameObject espada = GameObject.Find("Espada(Clone)"), bate = GameObject.Find("Bate");
		Assert.Equal(Agarre, espada.transform.parent);

		Jugar("hold Golpe;wait 0.1;release Golpe;wait 0.3");
		Assert.Null(bate.transform.parent);
		Jugar("wait 0.2");
		Assert.Equal(Agarre, bate.transform.parent);
		Assert.True(bate.GetComponent<Rigidbody>().isKinematic);
		Assert.All(bate.GetComponents<BoxCollider>(), c => Assert.False(c.enabled));
		PlayerMovement jugador = Objeto<PlayerMovement>("Player");
		Assert.True(jugador.estaArmado);
		Assert.Equal(1, jugador.tipoArma);
		Assert.Equal(30, jugador.damageArma);

		// La espada vuelve al suelo, otra vez un objeto que se recoge.
		Assert.Null(espada.transform.parent);
		Assert.All(espada.GetComponents<BoxCollider>(), c => Assert.True(c.enabled));
		Jugar("wait 0.5");
		Assert.Equal(0f, espada.transform.position.y);
	}

	[Fact]
	public void Tienda(){
		Nivel(0, 90);
		Jugar(ALaTienda + ";click BotonEspada");
		Assert.Equal(new[]{ "Espada", "Descripcion de Espada", "40", "0", "Comprar" },
			new[]{ "TextNombreArma", "TextDescripcion", "TextDamageInfo", "TextSaludInfo ", "TextoComprar" }.Select(Texto));
		Jugar("click BotonComprar");
		Assert.Equal("40", Texto("PuntuacionMarcador"));
		Assert.Equal(Agarre, GameObject.Find("Espada(Clone)").transform.parent);
		Assert.DoesNotContain(Objeto<ObjetoTienda>("HuecoEspada").GetComponentsInChildren<Image>(), i => i.name == "ImagenDatos");

		// La poción se paga cada vez y sube la salud.
		Jugar("click BotonPocion;click BotonComprar;click BotonPocion;click BotonComprar");
		Assert.Equal("0", Texto("PuntuacionMarcador"));
		Assert.Equal(160f, Objeto<PlayerSalud>("Player").vidaActual);
		Jugar("click BotonPocion");
		Assert.Equal("TE FALTAN LEUROS", Texto("PanelNoExito"));
		Assert.Null(GameObject.Find("BotonComprar"));
		Jugar("click BotonVolver;click BotonSalirTienda");
		Assert.Null(GameObject.Find("CanvasTienda"));

		// Otro arranque: la espada ya es suya y se equipa gratis.
		Nivel(0, 0);
		Jugar(ALaTienda + ";click BotonEspada");
		Assert.Equal("YA LA TIENES", Texto("PanelNoExito"));
		Assert.Equal("Equipar", Texto("TextoComprar"));
		Jugar("click BotonComprar");
		Assert.Equal(Agarre, GameObject.Find("Espada(Clone)").transform.parent);
		Assert.Equal("0", Texto("PuntuacionMarcador"));
	}

	[Fact]
	public void CompraConArmaEnLaMano(){
		// Con el bate recogido de camino: la poción no lo toca, la espada lo sustituye.
		Nivel(0, 70);
		Jugar("axis Horizontal -1;wait 0.7;axis Horizontal 0;hold Golpe;wait 0.1;release Golpe;wait 0.5");
		Assert.Equal(new[]{ "Bate" }, EnLaMano());
		Jugar("axis Horizontal -1;wait 1;axis Horizontal 0;click BotonPocion;click BotonComprar;wait 0.02");
		Assert.Equal(new[]{ "Bate" }, EnLaMano());
		Jugar("click BotonEspada;click BotonComprar;wait 0.02");
		Assert.Null(GameObject.Find("Bate"));
		Assert.Equal(new[]{ "Espada(Clone)" }, EnLaMano());
		PlayerMovement jugador = Objeto<PlayerMovement>("Player");
		Assert.True(jugador.estaArmado);
		Assert.Equal(40, jugador.damageArma);
	}

	[Fact]
	public void ComprasIAP(){
		Nivel(0, 100);
		Jugar(ALaTienda + ";click BotonComprasIAP");
		Assert.Equal("100", Texto("TextoOro"));
		Jugar("wait 0.02");
		for(int i = 0; i < productos.Length; i++){
			Jugar("click BotonCompra" + (i + 1));
			Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + productos[i] + "', PurchaseFailureReason: PaymentDeclined", registro);
		}
		Assert.Equal("100", Texto("TextoOro"));

		// La prueba hace de tienda y paga cada producto.
		int[] oro = { 4000, 10000, 20000, 30000 };
		int total = 100;
		for(int i = 0; i < productos.Length; i++){
			Objeto<Purchaser>("Purchaser").ProcessPurchase(new PurchaseEventArgs(new Product(productos[i], ProductType.Consumable)));
			total += oro[i];
			Assert.Equal(total.ToString(), Texto("TextoOro"));
			Assert.Equal(total, PuntosGuardados());
		}
		Assert.Equal(total.ToString(), Texto("PuntuacionMarcador"));
		Jugar("click BotonCerrarIAP");
		Assert.Null(GameObject.Find("PanelComprasIAP"));
	}

	[Fact]
	public void Pausa(){
		Nivel();
		PlayerPrefs.SetFloat("MusicaVolumen", -20f);
		PlayerPrefs.SetFloat("efectosVolumen", -5f);
		Jugar("wait 0.1;click BotonPausa;axis Horizontal 1");
		Transform jugador = GameObject.Find("Player").transform, villano = GameObject.Find("Villano(Clone)").transform;
		Vector3 j = jugador.position, v = villano.position;
		Jugar("wait 11");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(-80f, Mezclador("MusicaVolumen"));
		Assert.Equal(-80f, Mezclador("EfectosVolumen"));
		Assert.Equal(j, jugador.position);
		Assert.Equal(v, villano.position);
		Assert.NotNull(GameObject.Find("Moneda"));   // su plazo de 10 s espera

		Jugar("click BotonReanudar");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-20f, Mezclador("MusicaVolumen"));
		Assert.Equal(-5f, Mezclador("EfectosVolumen"));
		Jugar("wait 0.1");
		Assert.NotEqual(j, jugador.position);

		// La ayuda también para el tiempo.
		Jugar("click BotonAyuda");
		Assert.Equal(0f, Time.timeScale);
		j = jugador.position;
		Jugar("wait 1");
		Assert.Equal(j, jugador.position);
		Jugar("click BotonCerrarAyuda");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PartidaGuardada(){
		// La compra de la espada guarda el nivel, los puntos que quedan y el desbloqueo.
		Nivel(3, 60);
		Jugar(ALaTienda + ";click BotonEspada;click BotonComprar");
		Reanudar();
		Assert.Equal(3, EstadoJuego.estadoJuego.nivel);
		Assert.True(EstadoJuego.estadoJuego.libreOb[0]);
		Assert.Equal("10", Texto("PuntuacionMarcador"));
		Assert.Equal("Nivel 3\n3/0", Texto("NivelText"));
	}
}

// Pruebas del menú (escena 0), con los comandos del ejemplo.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : PruebaJuego
{

	[Fact]
	public void CargaElNivelTrasContinua(){
		Arrancar();
		Jugar("click BotonJugar");
		Assert.Equal("Cargando", Texto("TextoCarga"));
		Assert.Equal("Grito", Objeto<BarraLoading>("Carga").GetComponent<AudioSource>().clip.name);
		Jugar("wait 1.2");
		Assert.Equal("Carga completa", Texto("TextoCarga"));
		Assert.NotNull(GameObject.Find("BotonContinua"));
		Jugar("wait 5");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Jugar("press Continua");
		Assert.Equal("Campana", Objeto<BarraLoading>("Carga").GetComponent<AudioSource>().clip.name);
		Jugar("wait 1.4");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Jugar("wait 0.2");
		Assert.Equal("Escena1", SceneManager.GetActiveScene().name);
		Assert.Equal("Nivel 0\n1/0", Texto("NivelText"));
	}

	[Fact]
	public void GuardaYAplicaElSonido(){
		Arrancar();
		Jugar("click BotonOpciones;wait 0.1;slide SliderMusica -40;slide SliderEfectos -20");
		Assert.Equal(-20f, Mezclador("MusicaVolumen"));
		Assert.Equal(-5f, Mezclador("EfectosVolumen"));
		Jugar("click BotonCerrarConfig");
		Assert.Equal(-20f, PlayerPrefs.GetFloat("MusicaVolumen"));
		Assert.Equal(-5f, PlayerPrefs.GetFloat("efectosVolumen"));

		Arrancar();
		Assert.Equal(-20f, Mezclador("MusicaVolumen"));
		Assert.Equal(-5f, Mezclador("EfectosVolumen"));
		Jugar("click BotonOpciones;wait 0.1");
		Assert.Equal(-40f, Objeto<UnityEngine.UI.Slider>("SliderMusica").value, 3);
		Assert.Equal(-20f, Objeto<UnityEngine.UI.Slider>("SliderEfectos").value, 3);
	}

	[Fact]
	public void ElDialogoConfirmaOVuelve(){
		Arrancar();
		Jugar("click BotonSalir");
		Assert.Equal("Salir", Texto("TituloInfo"));
		Assert.Equal("Quieres salir del juego?", Texto("TextoInfo"));
		Jugar("click BotonAtras;wait 0.1");
		Assert.Null(GameObject.Find("PanelInfo"));
		Assert.False(Engine.QuitRequested);
		Assert.False(File.Exists(Path.Combine(carpeta, "PlayerPrefs.json")));

		Jugar("click BotonSalir;click BotonConfirmar");
		Assert.True(Engine.QuitRequested);
		Assert.True(File.Exists(Path.Combine(carpeta, "PlayerPrefs.json")));
	}

	[Fact]
	public void BorraLaPartidaGuardada(){
		Arrancar();
		EstadoJuego.estadoJuego.nivel = 3;
		EstadoJuego.estadoJuego.puntosGanados = 120;
		EstadoJuego.estadoJuego.Guardar();
		Jugar("click BotonReset");
		Assert.Equal("Borrar partida", Texto("TituloInfo"));
		Jugar("click BotonConfirmar;wait 0.1");
		string datos = File.ReadAllText(Path.Combine(carpeta, "misdatos.dat"));
		Assert.Contains("\"nivel\":0", datos);
		Assert.Contains("\"puntosGanados\":0", datos);
		Assert.Equal(0, EstadoJuego.estadoJuego.nivel);
		Assert.Single(Object.FindObjectsOfType<EstadoJuego>());
		Assert.NotNull(GameObject.Find("BotonJugar"));
	}

	[Fact]
	public void PasaLasPaginasDeUnaEnUna(){
		Arrancar();
		Assert.Equal("Pagina1 Luz1", Pagina());
		Jugar("click BotonAnterior");
		Assert.Equal("Pagina1 Luz1", Pagina());
		Jugar("click BotonSiguiente");
		Assert.Equal("Pagina2 Luz2", Pagina());
		Jugar("click BotonSiguiente;click BotonSiguiente");
		Assert.Equal("Pagina3 Luz3", Pagina());
		Jugar("click BotonAnterior");
		Assert.Equal("Pagina2 Luz2", Pagina());
	}

	static string Pagina(){
		string visibles = "";
		for(int i = 1; i <= 3; i++){
			if(GameObject.Find("Pagina" + i) != null) visibles += "Pagina" + i;
		}
		for(int i = 1; i <= 3; i++){
			if(GameObject.Find("Luz" + i) != null) visibles += " Luz" + i;
		}
		return visibles;
	}

	[Fact]
	public void LosBotonesSuenan(){
		Arrancar();
		Jugar("click BotonSiguiente");
		AudioSource altavoz = Objeto<Sonidos>("BotonSiguiente").GetComponent<AudioSource>();
		Assert.True(altavoz.isPlaying);
		Assert.Equal("Click", altavoz.clip.name);

		Jugar("click BotonJugar;wait 1.2;click BotonContinua");
		AudioSource carga = Objeto<BarraLoading>("Carga").GetComponent<AudioSource>();
		Assert.True(carga.isPlaying);
		Assert.Equal("Click", carga.clip.name);
	}
}

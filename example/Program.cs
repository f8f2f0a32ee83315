// El arranque del juego: registra las escenas, carga la 0 y juega los comandos que se escriben,
// uno por línea, hasta que se acaba la entrada o el juego llama a Application.Quit.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
	public static int Main(string[] args){
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "datos");
		Directory.CreateDirectory(Application.persistentDataPath);
		Application.logMessageReceived += (mensaje, pila, tipo) => System.Console.WriteLine(mensaje);
		Escenas.Registrar();
		Engine.LoadScene(0);
		Engine.Step();
		string linea;
		while(!Engine.QuitRequested && (linea = System.Console.ReadLine()) != null){
			try{
				Comando(linea);
			}catch(System.Exception e){
				Debug.LogException(e);
			}
		}
		return 0;
	}

	static readonly string[] Ejes = { "Horizontal", "Vertical" }, Botones = { "Golpe", "Salta", "Continua" };

	public static void Comando(string linea){
		string[] partes = linea.Trim().Split(' ', 2);
		string orden = partes[0], resto = partes.Length > 1 ? partes[1] : "";
		string nombre = resto;
		float valor = 0;
		int espacio = resto.LastIndexOf(' ');
		if((orden == "axis" || orden == "slide") && espacio > 0){
			nombre = resto.Substring(0, espacio);
			float.TryParse(resto.Substring(espacio + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out valor);
		}
		bool eje = orden == "axis", pulsador = orden == "hold" || orden == "release" || orden == "press";
		if((eje && !Ejes.Contains(nombre)) || (pulsador && !Botones.Contains(nombre))){
			System.Console.WriteLine("no hay " + (eje ? "eje" : "boton virtual") + ": " + nombre);
			return;
		}
		switch(orden){
		case "": break;
		case "wait": Engine.Run(float.Parse(resto, CultureInfo.InvariantCulture)); break;
		case "axis": CrossPlatformInputManager.SetAxis(nombre, valor); break;
		case "hold": CrossPlatformInputManager.SetButtonDown(nombre); break;
		case "release": CrossPlatformInputManager.SetButtonUp(nombre); break;
		case "press":
			CrossPlatformInputManager.SetButtonDown(nombre);
			Engine.Step();
			CrossPlatformInputManager.SetButtonUp(nombre);
			break;
		case "click":
			Button boton = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == nombre);
			if(boton == null) System.Console.WriteLine("no hay boton activo: " + nombre);
			else boton.onClick.Invoke();
			Engine.Step();
			break;
		case "slide":
			Slider barra = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == nombre);
			if(barra == null) System.Console.WriteLine("no hay slider activo: " + nombre);
			else barra.value = valor;
			Engine.Step();
			break;
		case "show": System.Console.Write(Pantalla()); break;
		default: System.Console.WriteLine("comando desconocido: " + orden); break;
		}
	}

	// Lo que hay en pantalla, una cosa por línea.
	public static string Pantalla(){
		StringWriter s = new StringWriter();
		s.WriteLine("escena: " + SceneManager.GetActiveScene().name);
		foreach(Text t in Object.FindObjectsOfType<Text>().Where(t => t.enabled)){
			s.WriteLine("texto " + t.name + ": " + t.text.Replace("\n", "\\n"));
		}
		foreach(Slider b in Object.FindObjectsOfType<Slider>()){
			s.WriteLine("slider " + b.name + ": " + b.value.ToString(CultureInfo.InvariantCulture));
		}
		foreach(string etiqueta in new[]{ "Player", "Enemigo", "Arma" }){
			foreach(GameObject g in GameObject.FindGameObjectsWithTag(etiqueta)){
				PlayerSalud jugador = g.GetComponent<PlayerSalud>();
				EnemySalud enemigo = g.GetComponent<EnemySalud>();
				string salud = jugador != null ? " salud " + jugador.vidaActual : enemigo != null ? " salud " + enemigo.vidaActual : "";
				s.WriteLine(etiqueta + " " + g.name + " " + g.transform.position + salud);
			}
		}
		GameObject camara = GameObject.Find("Main Camera");
		if(camara != null) s.WriteLine("camara " + camara.transform.position);
		foreach(AudioSource a in Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying)){
			s.WriteLine("sonido " + a.name + ": " + a.clip.name);
		}
		foreach(string parametro in new[]{ "MusicaVolumen", "EfectosVolumen" }){
			Escenas.mezclador.GetFloat(parametro, out float v);
			s.WriteLine("mezclador " + parametro + ": " + v.ToString(CultureInfo.InvariantCulture));
		}
		s.WriteLine("tiempo: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		return s.ToString();
	}
}

// Base de las pruebas: un motor nuevo, una carpeta de guardado nueva y las escenas del ejemplo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PruebaJuego : IDisposable
{
	protected readonly string carpeta = Path.Combine(Path.GetTempPath(), "juego-" + Guid.NewGuid());
	protected readonly List<string> registro = new List<string>();

	protected PruebaJuego(){
		Engine.Reset();
		Directory.CreateDirectory(carpeta);
		Application.persistentDataPath = carpeta;
		Application.logMessageReceived += Anotar;
		UnityEngine.Random.InitState(7);
		Escenas.Registrar();
	}

	void Anotar(string mensaje, string pila, LogType tipo){
		registro.Add(mensaje);
	}

	public void Dispose(){
		Application.logMessageReceived -= Anotar;
		Engine.Reset();
		Directory.Delete(carpeta, true);
	}

	// Arranca como el ejemplo: la escena 0 y su primer fotograma.
	protected void Arrancar(){
		Engine.Reset();
		Escenas.Registrar();
		Engine.LoadScene(0);
		Engine.Step();
	}

	// Arranca y carga "Escena1" con el nivel y los puntos dados en la partida guardada.
	protected void Nivel(int nivel = 0, int puntos = 0){
		Arrancar();
		EstadoJuego.estadoJuego.nivel = nivel;
		EstadoJuego.estadoJuego.puntosGanados = puntos;
		CargarEscena1();
	}

	// Un segundo arranque sobre la misma carpeta: "Escena1" con lo que haya guardado.
	protected void Reanudar(){
		Arrancar();
		CargarEscena1();
	}

	static void CargarEscena1(){
		SceneManager.LoadScene(1);
		Engine.Step();
	}

	// Los comandos del ejemplo, separados por ';'.
	protected void Jugar(string comandos){
		foreach(string c in comandos.Split(';')){
			Program.Comando(c);
		}
	}

	protected static T Objeto<T>(string nombre) where T : Component{
		return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == nombre);
	}

	protected static string Texto(string nombre){
		return Objeto<UnityEngine.UI.Text>(nombre).text;
	}

	protected static float Mezclador(string parametro){
		Escenas.mezclador.GetFloat(parametro, out float valor);
		return valor;
	}

	protected static GameObject[] Enemigos(){
		return GameObject.FindGameObjectsWithTag("Enemigo");
	}
}

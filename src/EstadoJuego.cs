/*
 * Keeps a single persistent game-state object holding level, points and unlock flags, and mirrors
 * it to a JSON file in the persistent data folder. Awake makes the first instance the shared
 * static one and keeps it across scene loads, then loads the file. Guardar writes the current
 * values back through the serializable DatosAGuardar type, and ResetearDatos deletes the file and
 * rebuilds the defaults. Other scripts reach it through the static field.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;


public class EstadoJuego : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject instead.
    /// </summary>
    public static EstadoJuego estadoJuego = null;
    public int puntosGanados=0;
    public int puntosFinales = 0;
    public int nivel = 0;
    private string rutaArchivo;                                                     //para invocar this
    public bool libreOb1 = false;
    public bool libreOb2 = false;
    public bool libreOb3 = false;
    public bool[] libreOb = new bool [100];                                         // para aSignar en solapa

    public int[] contenedorEnteros = new int[10];

	private void Awake(){

        rutaArchivo = Application.persistentDataPath + "/misdatos.dat";

        if (estadoJuego == null){

            estadoJuego = this;
            DontDestroyOnLoad(gameObject);
        }else if(estadoJuego != this){

            Destroy(gameObject);
        }


        Cargar();

	}

    void Cargar(){

        if (File.Exists(rutaArchivo)){

            DatosAGuardar sd = JsonUtility.FromJson<DatosAGuardar>(File.ReadAllText(rutaArchivo));   //Pasamos los datos del archivo

            nivel = sd.nivel;
            puntosGanados = sd.puntosGanados;
            puntosFinales = sd.puntosFinales;
            libreOb1 = sd.libreOb1;
            libreOb2 = sd.libreOb2;
            libreOb3 = sd.libreOb3;

            // These loops run over this component's array lengths (100 and 10), so the saved
            // arrays must hold at least that many entries.
            for (int i = 0; i < libreOb.Length; i++){
                 libreOb[i] = sd.libreOb[i];
            }

            for (int i = 0; i < contenedorEnteros.Length; i++){
                 contenedorEnteros[i] = sd.contenedorEnteros[i];
            }
        }else{

            // With no file, every field goes back to zero or false; ResetearDatos relies on this
            // branch after deleting the file.
            nivel = 0;
            puntosGanados = 0;
            puntosFinales = 0;
            libreOb1 = false;
            libreOb2 = false;
            libreOb3 = false;

            for (int i = 0; i < libreOb.Length; i++){
                libreOb[i] = false;
            }

            for (int i = 0; i < contenedorEnteros.Length; i++){
                contenedorEnteros[i] = 0;
            }
        }

    }

    public void Guardar(){								//Usamos datos de este.juego para guardar en el archivo
        
        DatosAGuardar sd = new DatosAGuardar();

        sd.nivel = nivel;
        sd.puntosGanados = puntosGanados;
        sd.puntosFinales = puntosFinales;
        sd.libreOb1 = libreOb1;
        sd.libreOb2 = libreOb2;
        sd.libreOb3 = libreOb3;

        for(int i = 0; i < libreOb.Length; i++){
            sd.libreOb[i] = libreOb[i];
        }

        for(int i = 0; i < contenedorEnteros.Length; i++){
            sd.contenedorEnteros[i] = contenedorEnteros[i];
        }

        // The whole DatosAGuardar object is serialized with JsonUtility and overwrites the file on
        // each call.
        File.WriteAllText(rutaArchivo, JsonUtility.ToJson(sd));					//Creamos el archivo con los datos
    }

    public void ResetearDatos(){

        File.Delete(rutaArchivo);                     // Borrar Datos del Guardar
        Cargar();                                     // Resetear los datos
        // Order matters: deleting first makes Cargar take the default branch, and saving then
        // writes those defaults to a fresh file before scene 0 reloads, while this instance
        // survives the reload.
        Guardar();                                    // Guardamos el reset
        SceneManager.LoadScene(0);                    // Reinicia el juego
    }

}

[System.Serializable]
class DatosAGuardar{										//Tipo de datos que vamos a guardar

    public int puntuacionMaxima = 0;
	public int nivel = 0;
    public bool libreOb1 = false;
    public bool libreOb2 = false;
	public bool libreOb3 = false;

    public int puntosGanados = 0;
    public int puntosFinales = 0;

    public int[] contenedorEnteros = new int[10];
    public bool[] libreOb = new bool[100];
	
}

/*
 * Centro de notificaciones: los componentes se apuntan a un nombre con AddObserver y reciben por
 * SendMessage cada Notification que se publica con ese nombre. Un observador destruido (con su
 * escena) se quita de la lista y no recibe nada.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationCenter {
	private static NotificationCenter centroPorDefecto;
	private Dictionary<string, List<Component>> observadores = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter(){
		if(centroPorDefecto == null){
			centroPorDefecto = new NotificationCenter();
		}
		return centroPorDefecto;
	}

	public void AddObserver(Component observador, string nombre){
		if(!observadores.ContainsKey(nombre)){
			observadores[nombre] = new List<Component>();
		}
		if(!observadores[nombre].Contains(observador)){
			observadores[nombre].Add(observador);
		}
	}

	public void PostNotification(Component emisor, string nombre){
		if(!observadores.ContainsKey(nombre)){
			return;
		}
		observadores[nombre].RemoveAll(observador => observador == null);
		Notification notificacion = new Notification(emisor, nombre);
		foreach(Component observador in observadores[nombre].ToArray()){
			observador.SendMessage(nombre, notificacion);
		}
	}
}

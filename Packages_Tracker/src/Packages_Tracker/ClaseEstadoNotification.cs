/*
 * Groups an id and a name with a list of ClaseEstado entries for a notification.
 */
using System;
using System.Collections.Generic;

namespace Packages_Tracker
{
    public class ClaseEstadoNotification
    {
        public String id;
        public String nombre;
        public List<global::Classes.ClaseEstado> lstEstados;

        /// <summary>
        /// The list is kept by reference, so later changes to it show up here.
        /// </summary>
        public ClaseEstadoNotification(String id, String nombre, List<global::Classes.ClaseEstado> lstEstados) 
        { 
            this.id = id;
            this.nombre = nombre;
            this.lstEstados = lstEstados;
        }
    }
}

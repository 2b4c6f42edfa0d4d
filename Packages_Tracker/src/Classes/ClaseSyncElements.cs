using System;

namespace Classes
{
    /// <summary>
    /// A file the sync keeps (e.g. "delivers.ptfx") and the date of its last change.
    /// </summary>
    public class ClaseSyncElements
    {
        public string File { get; set; }
        public DateTime Fecha { get; set; }

        public ClaseSyncElements() { }

        public ClaseSyncElements(string file, DateTime fecha)
        {
            File = file;
            Fecha = fecha;
        }
    }
}

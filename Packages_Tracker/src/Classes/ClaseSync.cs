using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Classes
{
    /// <summary>
    /// The sync file of a device: who wrote it (ID) and when (Fecha), the files it keeps with their
    /// dates, the steps still to upload and the ids of the packages deleted on any device. It is
    /// stored in syncDB and uploaded as "sync" next to the files.
    /// </summary>
    public class ClaseSync : INotifyPropertyChanged
    {
        /// <summary>The only file synced: the packages.</summary>
        public const string DeliversFile = "delivers.ptfx";

        private bool syncing;

        public string ID { get; set; }
        public string Version { get; set; }
        public DateTime Fecha { get; set; }

        /// <summary>The state was last saved by the background update.</summary>
        public bool FromBTUpdate { get; set; }

        public List<ClaseSyncElements> Elements { get; set; } = new List<ClaseSyncElements>();
        public List<ClaseSyncInstructions> Instructions { get; set; } = new List<ClaseSyncInstructions>();
        public List<string> DeletedElements { get; set; } = new List<string>();

        /// <summary>A sync pass is showing; not stored.</summary>
        [JsonIgnore, IgnoreDataMember, XmlIgnore]
        public bool Syncing
        {
            get => syncing;
            private set
            {
                if (syncing != value)
                {
                    syncing = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Syncing)));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ClaseSync() { }

        public ClaseSync(string id, string version, bool syncing)
        {
            ID = id;
            Version = version;
            Fecha = DateTime.Now;
            this.syncing = syncing;
        }

        /// <summary>Shows the sync as running, unless silent (a periodic pass).</summary>
        public void startSync(bool silent)
        {
            if (!silent)
            {
                Syncing = true;
            }
        }

        public void stopSync()
        {
            Syncing = false;
        }

        /// <summary>
        /// Stamps the packages file with Fecha and queues its upload, once.
        /// </summary>
        public void InitSync()
        {
            Elements = new List<ClaseSyncElements> { new ClaseSyncElements(DeliversFile, Fecha) };
            Instructions ??= new List<ClaseSyncInstructions>();
            if (!Instructions.Exists(i => i.Instruction == "UP" && i.File == DeliversFile))
            {
                Instructions.Add(new ClaseSyncInstructions("UP", DeliversFile));
            }
        }

        /// <summary>
        /// Takes the state of another device's sync file (date, files, deleted packages); this
        /// device's ID stays and nothing is left to upload.
        /// </summary>
        public void GetFromSync(ClaseSync sync)
        {
            Fecha = sync.Fecha;
            Elements = new List<ClaseSyncElements>(sync.Elements ?? new List<ClaseSyncElements>());
            DeletedElements = new List<string>(sync.DeletedElements ?? new List<string>());
            Instructions = new List<ClaseSyncInstructions>();
        }

        public void UpdateDeletedElements(List<string> deletedElements)
        {
            DeletedElements = deletedElements;
        }

        /// <summary>The date of a file, DateTime.MinValue when the sync does not keep it.</summary>
        public DateTime GetDateFromElement(string file)
        {
            return Elements?.FirstOrDefault(e => e.File == file)?.Fecha ?? DateTime.MinValue;
        }

        public string InstructionsPrint()
        {
            return string.Join(", ", (Instructions ?? new List<ClaseSyncInstructions>()).Select(i => i.Instruction + " " + i.File));
        }

        public override string ToString()
        {
            return "ID: " + ID + " / Date: " + Fecha.ToString("g") + " / Elem: " + (Elements?.Count ?? 0) +
                " / Inst: " + InstructionsPrint() + " / Deleted: " + (DeletedElements?.Count ?? 0) + " / Syncing: " + Syncing;
        }
    }
}

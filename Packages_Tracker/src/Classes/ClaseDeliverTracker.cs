using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// A package: the user's name for it and the carriers (DeliverTracker) it is tracked with.
    /// Its state is the newest current state of its carriers.
    /// </summary>
    [DataContract]
    public partial class ClaseDeliverTracker : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _nombre;
        private bool _isOpened, _manualDelivered, _isLost, _isArchived, _isUpdating, newStates;

        [DataMember] public string id { get; set; }
        [DataMember] public string nombre { get => _nombre; set => SetProperty(ref _nombre, value); }
        [DataMember] public bool isOpened { get => _isOpened; set => SetProperty(ref _isOpened, value); }
        [DataMember] public DateTime timeStart { get; set; }
        [DataMember] public DateTime datePropModified { get; set; }
        [DataMember] public bool manualDelivered { get => _manualDelivered; set { SetProperty(ref _manualDelivered, value); OnPropertyChanged(nameof(entregado)); } }
        [DataMember] public DateTime timeManualDelivered { get; set; }
        [DataMember] public bool isLost { get => _isLost; set => SetProperty(ref _isLost, value); }
        [DataMember] public bool isArchived { get => _isArchived; set => SetProperty(ref _isArchived, value); }
        [DataMember] public string winCalendarAppointmentID { get; set; }
        [DataMember] public string androidCalendarAppointmentID { get; set; }
        [DataMember] public bool deleteTileWhenDelivered { get; set; }
        [DataMember] public string characteristic { get; set; }
        [DataMember] public string category { get; set; }
        [DataMember] public string descripcion { get; set; }
        [DataMember] public ClaseDeliverParserCollection DeliverTracker { get; set; } = new ClaseDeliverParserCollection();
        [DataMember] public List<ClaseLabel> labels { get; set; } = new List<ClaseLabel>();

        public bool isUpdating { get => _isUpdating; set => SetProperty(ref _isUpdating, value); }

        public ClaseDeliverTracker() { }

        /// <summary>A new package tracked with the given carriers.</summary>
        public ClaseDeliverTracker(string nombre, List<ClaseDeliverParser> parsers)
        {
            id = Guid.NewGuid().ToString();
            this.nombre = nombre;
            timeStart = DateTime.Now;
            datePropModified = DateTime.Now;
            DeliverTracker = new ClaseDeliverParserCollection(parsers);
        }

        /// <summary>A new object with the same values and carriers.</summary>
        public ClaseDeliverTracker(ClaseDeliverTracker other) : this(other.id, other.nombre, other.isOpened, "", "", other.manualDelivered, "",
            other.isLost, other.isArchived, other.winCalendarAppointmentID, other.androidCalendarAppointmentID, other.deleteTileWhenDelivered,
            other.characteristic, other.category, other.descripcion)
        {
            timeStart = other.timeStart;
            datePropModified = other.datePropModified;
            timeManualDelivered = other.timeManualDelivered;
            DeliverTracker = new ClaseDeliverParserCollection(other.DeliverTracker.ToList());
            labels = new List<ClaseLabel>(other.labels);
        }

        /// <summary>A stored row; the dates arrive as "yyyy-MM-dd HH:mm:ss" text.</summary>
        public ClaseDeliverTracker(string id, string nombre, bool isOpened, string timeStart, string datePropModified, bool manualDelivered,
            string timeManualDelivered, bool isLost, bool isArchived, string winCalendarAppointmentID, string androidCalendarAppointmentID,
            bool deleteTileWhenDelivered, string characteristic, string category, string descripcion)
        {
            this.id = id;
            this.nombre = nombre;
            this.isOpened = isOpened;
            this.timeStart = ClaseDeliverParser.ParseDBDate(timeStart);
            this.datePropModified = ClaseDeliverParser.ParseDBDate(datePropModified);
            this.manualDelivered = manualDelivered;
            this.timeManualDelivered = ClaseDeliverParser.ParseDBDate(timeManualDelivered);
            this.isLost = isLost;
            this.isArchived = isArchived;
            this.winCalendarAppointmentID = winCalendarAppointmentID;
            this.androidCalendarAppointmentID = androidCalendarAppointmentID;
            this.deleteTileWhenDelivered = deleteTileWhenDelivered;
            this.characteristic = characteristic;
            this.category = category;
            this.descripcion = descripcion;
        }

        /// <summary>Delivered by a carrier or marked delivered by the user.</summary>
        public bool entregado => manualDelivered || IsEntregadoWithoutManual();

        public bool IsEntregadoWithoutManual() => DeliverTracker.Any(p => p.entregado);

        public bool isUpdated => DeliverTracker.Any(p => p.isUpdated);

        /// <summary>The first carrier error (-1 failure, -2 no network), 0 when all went well.</summary>
        public int error => DeliverTracker.Select(p => p.error).FirstOrDefault(e => e != 0);

        /// <summary>The newest current state among the carriers; with none, an empty state (the widget reads it as it is).</summary>
        public ClaseEstado GetClaseEstadoActual() =>
            DeliverTracker.Select(p => p.GetClaseEstadoActual()).Where(e => e != null).OrderByDescending(e => e.fecha).FirstOrDefault()
            ?? new ClaseEstado("", DateTime.MinValue);

        public string estadoActual => GetClaseEstadoActual().estado;

        /// <summary>
        /// Updates every carrier in turn; a carrier that names another one to follow
        /// (AddNewParserProvider) adds it to the package, which is updated too. A carrier that
        /// answers through a dialog changes later, and the package tells of it then.
        /// </summary>
        public Task Update(bool manualUpdate = false) => UpdateCarriers(manualUpdate, true);

        /// <summary>Update, where without withCaptcha the carriers that ask for a captcha are left alone.</summary>
        public async Task UpdateCarriers(bool manualUpdate, bool withCaptcha)
        {
            isUpdating = true;
            for (int i = 0; i < DeliverTracker.Count; i++)
            {
                ClaseDeliverParser parser = DeliverTracker[i];
                if (parser.hasCaptcha && !withCaptcha)
                    continue;
                parser.Changed -= Parser_Changed;
                parser.Changed += Parser_Changed;
                await parser.Update(manualUpdate);

                if (!string.IsNullOrEmpty(parser.AddNewParserProvider))
                {
                    ClaseDeliverParser newParser = ClaseTrackersList.GetItem(parser.AddNewParserProvider);
                    string numSeguimiento = parser.AddNewParserNumSeg ?? parser.numSeguimiento;
                    parser.AddNewParserProvider = null;
                    if (newParser != null && !DeliverTracker.Any(p => p.nombreProvFix == newParser.nombreProvFix && p.numSeguimiento == numSeguimiento))
                    {
                        newParser.nombre = nombre;
                        newParser.numSeguimiento = numSeguimiento;
                        DeliverTracker.AddDeliver(newParser);
                        ClaseDB.AddParsers(id, new List<ClaseDeliverParser> { newParser });
                    }
                }
            }
            isUpdating = false;
            OnStateChanged();
        }

        private void Parser_Changed(object sender, EventArgs e)
        {
            newStates |= e == ClaseDeliverParser.NewStates;
            if (!isUpdating)
                OnStateChanged();
        }

        /// <summary>New states stored since the last call make an opened package unopened again; the store keeps isOpened.</summary>
        private void OnStateChanged()
        {
            if (newStates && isOpened)
                SetOpened(false);
            newStates = false;
            OnPropertyChanged(nameof(estadoActual));
            OnPropertyChanged(nameof(entregado));
            OnPropertyChanged(nameof(isUpdated));
            OnPropertyChanged(nameof(error));
        }

        /// <summary>Opening the package's detail marks it opened (its updated mark goes); the store keeps it.</summary>
        public void SetOpened(bool opened = true)
        {
            isOpened = opened;
            ClaseDB.UpdateProperty(ClaseDB.TableType.ClaseDeliverTracker, id, nameof(isOpened), opened);
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;

namespace Classes
{
    /// <summary>
    /// What the package's detail shows: its states (of one carrier or of all), grouped by date, its
    /// located places, the carrier's page and the sender and receiver.
    /// </summary>
    public partial class ClaseDeliverTracker
    {
        /// <summary>Index in DeliverTracker of the carrier the detail shows; -1 shows every carrier.</summary>
        public int filterCourier { get; set; } = -1;

        /// <summary>The carriers the detail shows.</summary>
        private List<ClaseDeliverParser> filteredParsers => filterCourier >= 0 && filterCourier < DeliverTracker.Count
            ? new List<ClaseDeliverParser> { DeliverTracker[filterCourier] } : DeliverTracker.ToList();

        /// <summary>The states of the carriers shown; with several carriers each state shows its carrier.</summary>
        public List<ClaseEstado> estados
        {
            get
            {
                List<ClaseDeliverParser> parsers = filteredParsers;
                List<ClaseEstado> list = parsers.SelectMany(p => p.estados).ToList();
                foreach (ClaseEstado e in list)
                    e.showProviderColors = parsers.Count > 1;
                return list;
            }
        }

        /// <summary>The states grouped by day, newest first (a new list on each read).</summary>
        public List<EstadosCategory> estadosByDate => estados.OrderByDescending(e => e.fecha).GroupBy(e => e.fecha.Date)
            .Select(g => new EstadosCategory { Key = g.Key.ToString("D"), Items = g.ToList() }).ToList();

        /// <summary>The located places of the carriers shown, oldest first.</summary>
        public List<ClaseLocation> GetLocations() => filteredParsers.SelectMany(p => p.GetLocations()).OrderBy(l => l.fecha).ToList();

        /// <summary>The tracking page of the carrier shown (the first one when all are shown).</summary>
        public string urlToNavigate
        {
            get
            {
                ClaseDeliverParser parser = filteredParsers.FirstOrDefault();
                if (parser == null)
                    return "";
                parser.ChangeDataURL();
                return parser.urlToNavigate ?? "";
            }
        }

        /// <summary>The detail's pull to refresh: updates the package, then tells the detail its states changed.</summary>
        public async Task Update(bool manualUpdate, bool fromBackground)
        {
            await Update(manualUpdate);
            OnPropertyChanged(nameof(estados));
        }

        public string sender => FirstOf(p => p.sender);
        public string senderAddress => FirstOf(p => p.senderAddress);
        public string receiver => FirstOf(p => p.receiver);
        public string receiverAddress => FirstOf(p => p.receiverAddress);

        public ViewStates senderVisibility => VisibleIf(sender);
        public ViewStates senderAddressVisibility => VisibleIf(senderAddress);
        public ViewStates receiverVisibility => VisibleIf(receiver);
        public ViewStates receiverAddressVisibility => VisibleIf(receiverAddress);
        public ViewStates senderBlockVisibility => VisibleIf(sender + senderAddress);
        public ViewStates receiverBlockVisibility => VisibleIf(receiver + receiverAddress);
        public ViewStates senderReceiverBlockVisibility => VisibleIf(sender + senderAddress + receiver + receiverAddress);

        /// <summary>The last time a carrier was asked, DateTime.MinValue when none was.</summary>
        public DateTime timeLastUpdate => DeliverTracker.Select(p => p.timeLastUpdate).DefaultIfEmpty(DateTime.MinValue).Max();

        public string timeLastUpdateString => timeLastUpdate == DateTime.MinValue ? "" : timeLastUpdate.ToString("g");

        private string FirstOf(Func<ClaseDeliverParser, string> field) =>
            filteredParsers.Select(field).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? "";

        private static ViewStates VisibleIf(string text) => string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
    }
}

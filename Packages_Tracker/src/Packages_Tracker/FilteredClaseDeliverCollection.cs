using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The packages of the app (the original list, in the store's order) and the view of them the
    /// main list shows: filtered and sorted as the list settings say.
    /// </summary>
    public class FilteredClaseDeliverCollection
    {
        private List<ClaseDeliverTracker> originalList = new List<ClaseDeliverTracker>();
        private List<ClaseDeliverTracker> filteredList = new List<ClaseDeliverTracker>();

        public event EventHandler<PackageAddedEventArgs> AddedItem;
        public event EventHandler<PackageRemovedEventArgs> RemovedItem;

        /// <summary>Packages in the filtered view.</summary>
        public int Count => filteredList.Count;

        /// <summary>All the packages.</summary>
        public int ItemCount => originalList.Count;

        /// <summary>
        /// Replaces the packages with these. With forceSave they replace the stored ones too;
        /// with uploadSyncServer the change is marked for the next sync.
        /// </summary>
        public void Init(List<ClaseDeliverTracker> list, bool forceSave = false, bool uploadSyncServer = false)
        {
            foreach (var deliver in originalList)
                RemovedItem?.Invoke(this, new PackageRemovedEventArgs(deliver));
            originalList = new List<ClaseDeliverTracker>(list ?? new List<ClaseDeliverTracker>());
            foreach (var deliver in originalList)
                AddedItem?.Invoke(this, new PackageAddedEventArgs(deliver, true));
            RefreshView();
            if (forceSave)
                SaveData(uploadSyncServer);
        }

        /// <summary>Adds a new package and stores it.</summary>
        public void AddPackage(ClaseDeliverTracker deliver, bool uploadSyncServer = true)
        {
            originalList.Add(deliver);
            ClaseDB.AddDeliver(deliver);
            RefreshView();
            AddedItem?.Invoke(this, new PackageAddedEventArgs(deliver, false));
            if (uploadSyncServer)
                MarkSync();
        }

        /// <summary>Removes packages from the list and the store; the sync learns they were deleted.</summary>
        public void RemovePackages(List<ClaseDeliverTracker> delivers)
        {
            foreach (var deliver in delivers)
            {
                originalList.Remove(deliver);
                RemovedItem?.Invoke(this, new PackageRemovedEventArgs(deliver));
            }
            ClaseDB.DeleteDelivers(delivers);
            if (App.syncState != null)
            {
                var deleted = new List<string>(App.syncState.DeletedElements ?? new List<string>());
                deleted.AddRange(delivers.Select(d => d.id));
                App.syncState.UpdateDeletedElements(deleted.Distinct().ToList());
            }
            RefreshView();
            MarkSync();
        }

        /// <summary>The package with this id, null with none.</summary>
        public ClaseDeliverTracker GetItem(string id) => originalList.FirstOrDefault(d => d.id == id);

        /// <summary>Whether a package is tracked with this number already.</summary>
        public bool Exists(string numSeguimiento) =>
            originalList.Any(d => d.DeliverTracker.Any(p => string.Equals(p.numSeguimiento?.Trim(), numSeguimiento?.Trim(), StringComparison.OrdinalIgnoreCase)));

        /// <summary>The packages tracked with the carrier of this class name.</summary>
        public List<ClaseDeliverTracker> GetTrackersFromCourier(string nombreProvFix) =>
            originalList.Where(d => d.DeliverTracker.Any(p => p.nombreProvFix == nombreProvFix)).ToList();

        /// <summary>The filtered and sorted view, or all packages in the store's order.</summary>
        public List<ClaseDeliverTracker> ToList(bool useSettingsFilter = true) =>
            new List<ClaseDeliverTracker>(useSettingsFilter ? filteredList : originalList);

        public List<ClaseDeliverTracker> ToOriginalList() => new List<ClaseDeliverTracker>(originalList);

        /// <summary>All packages, for the backup and sync file.</summary>
        public List<ClaseDeliverTracker> ToClaseDeliverTrackerCollection() => ToOriginalList();

        /// <summary>Applies the list settings again (search, archived, filter, sort).</summary>
        public void RefreshView()
        {
            try
            {
                filteredList = Sort(Filter(originalList)).ToList();
            }
            catch
            {
                filteredList = new List<ClaseDeliverTracker>(originalList);
            }
        }

        /// <summary>
        /// Updates every package at once; a manual update also refreshes what the carriers hold
        /// back. Without withCaptcha the carriers that ask for a captcha are left alone.
        /// </summary>
        public async Task UpdateAll(bool manualUpdate = true, bool withCaptcha = true)
        {
            await Task.WhenAll(originalList.ToList().Select(d => d.UpdateCarriers(manualUpdate, withCaptcha)));
            RefreshView();
        }

        /// <summary>The start-up update: every package, not a manual one; captcha carriers only when the setting asks for them.</summary>
        public Task UpdateAllAsync() => UpdateAll(false, App.settings.startUpdateCaptchaEnabled);

        /// <summary>Writes every package to the store; with uploadSyncServer the change is marked for the next sync.</summary>
        public Task SaveData(bool uploadSyncServer = false)
        {
            IO.SaveData(originalList);
            if (uploadSyncServer)
                MarkSync();
            return Task.CompletedTask;
        }

        /// <summary>The local data is newer than the last sync, so the next sync uploads it.</summary>
        private static void MarkSync()
        {
            if (App.syncState != null)
            {
                App.syncState.Fecha = DateTime.Now;
                IO.SaveData(App.syncState);
            }
        }

        /// <summary>
        /// listElementVisible: 0 all, 1 delivered, 2 not delivered, 3 not delivered or delivered in
        /// the last days, 4 archived; from App.maxElementsFilter on, the carrier in
        /// listElementVisibleFixString. Archived packages are left out when the setting hides them.
        /// </summary>
        private static IEnumerable<ClaseDeliverTracker> Filter(IEnumerable<ClaseDeliverTracker> query)
        {
            var settings = App.settings;
            string search = settings.listElementSearch;
            if (!string.IsNullOrEmpty(search))
                query = query.Where(d => (d.nombre ?? "").Contains(search, StringComparison.OrdinalIgnoreCase)
                    || d.numSeguimiento.Contains(search, StringComparison.OrdinalIgnoreCase));

            int visible = settings.listElementVisible;
            if (!settings.listElementArchivedVisible && visible != 4)
                query = query.Where(d => !d.isArchived);

            double days = settings.listElementJustDeliveredDays + 1;
            return visible switch
            {
                0 => query,
                1 => query.Where(d => d.entregado),
                2 => query.Where(d => !d.entregado),
                3 => query.Where(d => !d.entregado
                    || (d.IsEntregadoWithoutManual() && (DateTime.Now.Date - d.timeLastTimeEstadoActual.Date).TotalDays <= days)
                    || (d.manualDelivered && (DateTime.Now.Date - d.timeManualDelivered.Date).TotalDays <= days)),
                4 => query.Where(d => d.isArchived),
                _ when visible >= App.maxElementsFilter => query.Where(d => d.nombreProvFilter.Contains(settings.listElementVisibleFixString + "/")),
                _ => query,
            };
        }

        /// <summary>
        /// listElementSort: 0 date added, 1 last state, 2 carrier, 3 estimated date (not delivered
        /// first), 4 delivered; listElementSortAscDesc 0 ascending, 1 descending.
        /// </summary>
        private static IEnumerable<ClaseDeliverTracker> Sort(IEnumerable<ClaseDeliverTracker> query)
        {
            bool asc = App.settings.listElementSortAscDesc == 0;
            IEnumerable<ClaseDeliverTracker> By<T>(IEnumerable<ClaseDeliverTracker> q, Func<ClaseDeliverTracker, T> key) =>
                asc ? q.OrderBy(key) : q.OrderByDescending(key);

            switch (App.settings.listElementSort)
            {
                case 0: return By(query, d => d.timeStart);
                case 1: return By(query, d => d.timeLastTimeEstadoActual);
                case 2: return By(query, d => d.nombreProv);
                case 3: return By(query.Where(d => !d.entregado), d => d.timeEstimated)
                        .Concat(By(query.Where(d => d.entregado), d => d.timeLastTimeEstadoActual));
                case 4: return By(query, d => d.entregado);
                default: return query;
            }
        }
    }

    public class PackageAddedEventArgs : EventArgs
    {
        public ClaseDeliverTracker deliver { get; }
        /// <summary>Added while the whole list was being loaded.</summary>
        public bool isInit { get; }

        public PackageAddedEventArgs(ClaseDeliverTracker deliver, bool isInit)
        {
            this.deliver = deliver;
            this.isInit = isInit;
        }
    }

    public class PackageRemovedEventArgs : EventArgs
    {
        public ClaseDeliverTracker deliver { get; }

        public PackageRemovedEventArgs(ClaseDeliverTracker deliver)
        {
            this.deliver = deliver;
        }
    }
}

namespace Classes
{
    /// <summary>
    /// The stored sync data (one row of syncDB) and the date it was written.
    /// </summary>
    public class SyncDB
    {
        public string Date { get; set; }
        public string Sync { get; set; }

        public SyncDB(string date, string sync)
        {
            Date = date;
            Sync = sync;
        }
    }
}

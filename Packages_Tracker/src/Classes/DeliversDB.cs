namespace Classes
{
    /// <summary>
    /// A row of the old deliversDB table: the packages saved as one text, with its date.
    /// </summary>
    public class DeliversDB
    {
        public int Id { get; set; }
        public string Date { get; set; }
        public string Delivers { get; set; }

        public DeliversDB(int id, string date, string delivers)
        {
            Id = id;
            Date = date;
            Delivers = delivers;
        }
    }
}

namespace Classes
{
    /// <summary>A country a carrier may ask for: its two-letter code ("NL") and its name.</summary>
    public class ClaseCountry
    {
        public string code { get; set; }
        public string name { get; set; }

        public ClaseCountry(string code, string name)
        {
            this.code = code;
            this.name = name;
        }
    }
}

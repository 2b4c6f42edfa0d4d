namespace Classes
{
    /// <summary>
    /// A carrier's settings (a row of deliversSettingsAdvDB): whether it is offered, how often it
    /// was used, and whether it came with this version.
    /// </summary>
    public partial class ClaseDeliverDB
    {
        public int Id { get; set; }
        public string NombreProv { get; set; }
        public string NombreProvFix { get; set; }
        public string PathImageSmall { get; set; }
        public bool Visible { get; set; } = true;
        public bool OnlyWeb { get; set; }
        public bool Captcha { get; set; }
        public int CountUsed { get; set; }
        public bool New { get; set; }
        public int UpdTime { get; set; } = 45;

        public ClaseDeliverDB() { }

        public ClaseDeliverDB(ClaseDeliverParser tracker)
        {
            NombreProv = tracker.nombreProv;
            NombreProvFix = tracker.nombreProvFix;
            PathImageSmall = tracker.pathImageSmall;
            OnlyWeb = tracker.onlyWeb;
            Captcha = tracker.hasCaptcha;
            UpdTime = tracker.UpdTime;
        }
    }
}

namespace Packages_Tracker.Classes
{
    /// <summary>
    /// One file of a Google Drive listing; the property names match the lower-case JSON keys.
    /// </summary>
    public class GDriveFile
    {
        public string kind { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string mimeType { get; set; }
        public GDriveFile() { }
    }
}

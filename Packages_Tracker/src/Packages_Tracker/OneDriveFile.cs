/*
 * Holds one file's name and text content as two settable strings, both filled by the constructor.
 */
namespace Packages_Tracker
{
    public class OneDriveFile
    {
        public string Name { get; set; }
        public string Content { get; set; }

        public OneDriveFile(string name, string content)
        {
            this.Name = name;
            this.Content = content;
        }
    }
}

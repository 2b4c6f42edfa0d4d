/*
 * Pairs a file name with its text content, and models a file-listing response as a kind, an
 * incomplete-search value and a list of files.
 */
using Java.Util.Jar;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Packages_Tracker.Classes
{
    public class GoogleDriveFile
    {
        public string Name { get; set; }
        public string Content { get; set; }

        public GoogleDriveFile(string name,string content)
        {
            Name = name; Content = content;
        }
    }
    public class GDriveAllFiles
    {
        public string kind { get; set; }
        public string incompleteSearch { get; set; }
        public List<GDriveFile> files { get; set; }
        /// <summary>
        /// The empty constructor lets the JSON deserializer create instances.
        /// </summary>
        public GDriveAllFiles() { }
    }

}

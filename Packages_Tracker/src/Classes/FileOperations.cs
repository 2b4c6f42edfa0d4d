using System.IO;

namespace Classes
{
    /// <summary>
    /// Files the carriers write into the app's data folder (e.g. a captcha image).
    /// </summary>
    public static class FileOperations
    {
        /// <summary>Writes the whole stream to fileName in the data folder and returns its path.</summary>
        public static string CreateFile(string fileName, Stream stream)
        {
            string path = Path.Combine(Android.Content.Context.DataDir, fileName);
            if (stream.CanSeek)
                stream.Position = 0;
            using (FileStream file = File.Create(path))
            {
                stream.CopyTo(file);
            }
            return path;
        }
    }
}

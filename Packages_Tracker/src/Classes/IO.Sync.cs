using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Classes
{
    /// <summary>
    /// The stored sync state, the tokens kept encrypted in the settings and the log file mailed
    /// from the sync settings.
    /// </summary>
    public static partial class IO
    {
        /// <summary>The stored sync state, null when none was saved.</summary>
        public static ClaseSync LoadDataSync()
        {
            return LoadFromData(LoadDataToString(IOFileTypes.Sync, null, null), typeof(ClaseSync)) as ClaseSync;
        }

        /// <summary>
        /// The text encrypted with AES under a key made from key (its SHA-256), as base64 of the IV
        /// and the cipher text. Empty text stays empty.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            byte[] data = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(data, 0);
            cipher.CopyTo(data, aes.IV.Length);
            return Convert.ToBase64String(data);
        }

        /// <summary>The text Encrypt made with the same key; empty text stays empty.</summary>
        public static string Decrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            byte[] data = Convert.FromBase64String(text);
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
            byte[] iv = data[..16];
            return Encoding.UTF8.GetString(aes.DecryptCbc(data[16..], iv));
        }

        /// <summary>Writes a log text to a file of the app's data folder, replacing it.</summary>
        public static void SaveError(string fileName, string text)
        {
            File.WriteAllText(Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, fileName), text);
        }
    }
}

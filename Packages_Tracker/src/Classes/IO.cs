using System;
using System.Security.Cryptography;
using System.Text;

namespace Classes
{
    /// <summary>
    /// Reading and writing the app's data: the shop accounts of the store and the signatures
    /// carriers ask for.
    /// </summary>
    public static partial class IO
    {
        /// <summary>The stored account of the shop for user, null when there is none.</summary>
        public static DeliversServicesDB LoadService(ServicesLogin servicesLogin, string user) => ClaseDB.GetService(servicesLogin, user);

        /// <summary>HMAC-SHA256 of text with key, as lowercase hex.</summary>
        public static string GetHMACSHA256HashString(string key, string text) =>
            Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }
}

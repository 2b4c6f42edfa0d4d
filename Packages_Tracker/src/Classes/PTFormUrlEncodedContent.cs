/*
 * Builds an HTTP request body in application/x-www-form-urlencoded form from key-value pairs. The
 * constructor encodes every pair into UTF-8 bytes once and hands them to ByteArrayContent, then
 * sets the Content-Type header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Classes;

/// <summary>
/// Extension class of FormUrlEncodedContent
/// </summary>
public class PTFormUrlEncodedContent : ByteArrayContent
{
    /// <summary>
    /// Constructor FormUrlEncodedContent
    /// </summary>
    /// <param name="nameValueCollection"></param>
    public PTFormUrlEncodedContent(IEnumerable<KeyValuePair<string, string>> nameValueCollection) : base(GetContentByteArray(nameValueCollection))
    {
        this.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
    }

    /// <summary>
    /// Function encoder POST
    /// </summary>
    /// <param name="nameValueCollection"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    private static byte[] GetContentByteArray(IEnumerable<KeyValuePair<string, string>> nameValueCollection)
    {
        if (nameValueCollection == null)
        {
            throw new ArgumentNullException(nameof(nameValueCollection));
        }

        StringBuilder builder = new();
        foreach (KeyValuePair<string, string> kvp in nameValueCollection)
        {
            // Each pair appends at least '=', so after the first pair the builder is never empty
            // and each later pair gets one '&' separator; e.g. (a, "x y") and (b, null) give
            // "a=x+y&b=".
            if (builder.Length > 0)
            {
                builder.Append('&');
            }
            builder.Append(Encode(kvp.Key));
            builder.Append('=');
            builder.Append(Encode(kvp.Value));
        }

        return Encoding.UTF8.GetBytes(builder.ToString());
    }

    //function convert %20 in + https://es.wikipedia.org/wiki/Percent-encoding
    /// <summary>
    /// Encoder URL
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private static string Encode(string data)
    {
        // Null and empty keys or values become empty text, so they produce empty segments instead
        // of an exception.
        if (string.IsNullOrEmpty(data))
        {
            return string.Empty;
        }
        // Any "%20" left by the encoder is turned into '+', the form encoding for a space.
        return System.Net.WebUtility.UrlEncode(data).Replace("%20", "+");
    }
}

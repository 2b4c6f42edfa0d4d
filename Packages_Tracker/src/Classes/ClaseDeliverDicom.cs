/*
 * Fetches a parcel's tracking history from the carrier's web endpoint and turns the returned HTML
 * table into ClaseEstado entries. Update downloads the page with HttpClient and cuts the text from
 * the first "accordionTracking" marker. It then walks each <tr>, reading three cells in order:
 * date, place and status. Each row's place is resolved to coordinates through
 * GetCoordinatesFromLugar and tagged with the provider branding, and the finished list goes to
 * CheckEstados. The inherited error field reports the outcome: -1 for any exception and -2 when no
 * network is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Java.Lang;
using System.Threading.Tasks;
using Microsoft.Maui.Essentials;
using System.Runtime.Serialization;
using Android.Content;
using System.Net.Http;
using System.Net;
using AndroidX.Fragment.App;
using Android.Views;
using AndroidX.Core.Widget;
using System.IO;
using Android.Graphics;
using Android.Gms.Maps.Model;
using Android.Graphics.Drawables;
using System.Globalization;

namespace Classes
{
    /// <summary>
    /// Both constructors end in Initialize, so the URL and branding fields are set however the
    /// object is created.
    /// </summary>
    [DataContract]
    public class ClaseDeliverDicom : ClaseDeliverParser
    {
        public ClaseDeliverDicom() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverDicom(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        #region Métodos
        /// <summary>
        /// These branding values are copied onto every parsed state through AddCaracteristics, so
        /// changing them here changes how each event is tagged.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.dicom.com/en/dicom/tracking";

            nombreProv = "Dicom";
            pathImage = "ms-appx:///Assets/Icons/gls-icon.png";
            providerColorBackground = "#FF005DAB";
            providerColorForeground = "#FFF68428";
        }
        /// <summary>
        /// Update calls this first, so urlToNavigate is reset before each refresh.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.dicom.com/en/dicom/tracking";
        }
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {

                    // The flags are reset before any network work. isUpdating is cleared after the
                    // try/catch, so it also drops after a failure or when there is no network.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();


                    string currentCulture = global::Packages_Tracker.App.currentCulture.Substring(0, 2);
                    // GZip decompression pairs with the Accept-Encoding header below, so the body
                    // is already inflated when it is read as text.
                    HttpClientHandler httpClientHandler1 = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                    // A new client is built for each call. The tracking number is appended
                    // directly to the request path.
                    HttpContent responseContent = (await new HttpClient(httpClientHandler1)
                    {
                        DefaultRequestHeaders =
                        {
                            {
                                "Accept",
                                "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9"
                            },
                            {
                                "Accept-Encoding",
                                "gzip"
                            },
                            {
                                "User-Agent",
                                global::Packages_Tracker.App.agent
                            },
                            {
                                "Host",
                                "www.dicom.com"
                            },
                            {
                                "Referer",
                                "https://www.dicom.com/en/dicom/tracking/result"
                            },
                            {
                                "Connection",
                                "Keep-Alive"
                            },
                        }
                    }.GetAsync("https://www.dicom.com/en/express/tracking/load-tracking/" + numSeguimiento + "?division=DicomExpress&isAuthorized=False&type=iframe ")).Content;

                    string text = null;
                    Stream responseStream = await responseContent.ReadAsStreamAsync();
                    using (StreamReader streamReader = new StreamReader(responseStream))
                    {
                        text = await streamReader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(text))
                    {

                        // The raw page is kept in errorString so that, if parsing throws, the
                        // catch block prepends the exception and the page stays available for
                        // inspection.
                        errorString = text;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        {
                            // If the marker is absent, IndexOf returns -1 and Substring(-1)
                            // throws. The catch block then records error -1.
                            string stringConsulta = text.Substring(text.IndexOf("accordionTracking"));
                            int indexTr = stringConsulta.IndexOf("<tr");
                            while (indexTr != -1)
                            {
                                stringConsulta = stringConsulta.Substring(indexTr);
                                DateTime _fechahora = new DateTime();
                                string _lugar = "";
                                string _estado = "";
                                string tempString = "";

                                // These three steps move to the first cell, skip past its opening
                                // tag, and take the text up to "</td>".
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                tempString = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                                if (!string.IsNullOrEmpty(tempString))
                                {
                                    // The French culture reads the date day before month. An empty
                                    // cell leaves _fechahora at the default DateTime, and
                                    // .DateTime drops the offset.
                                    _fechahora = DateTimeOffset.Parse(tempString, new System.Globalization.CultureInfo("fr")).DateTime;
                                }

                                // The +1 steps past the current position so the search finds the
                                // next cell rather than the one just read.
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // Line breaks and extra spacing inside the place cell are removed
                                // before the coordinate lookup uses the text.
                                _lugar = DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("\n",""));

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                _estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                                // Lookups are awaited one row at a time, so a long table means
                                // that many sequential calls.
                                ClaseEstado claseEstado = new ClaseEstado(_estado, _fechahora, await GetCoordinatesFromLugar(_fechahora, _lugar));
                                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(claseEstado);

                                // The loop stops when no "<tr" remains, or when "</table" comes
                                // before the next row, so rows of later tables are ignored. A
                                // missing "</table" gives -1, which also counts as smaller and
                                // stops the loop.
                                indexTr = stringConsulta.IndexOf("<tr");
                                if (stringConsulta.IndexOf("</table") < indexTr)
                                {
                                    indexTr = -1;
                                }
                            }
                        }

                        // CheckEstados receives the new list together with manualUpdate, which is
                        // passed through from the caller.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (System.Exception e)
                {
                    // The exception text goes in front of the saved page, so both are kept.
                    errorString = "ex:" + e.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else error = -2;

            isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered using the single keyword "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return base.IsDelivered(new List<string>
            {
                "delivered"
            });

        }
        /// <summary>
        /// The newest state is taken as the last parsed row. An empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            return (estados.Count > 0) ? estados.Last() : null;
        }
        #endregion
    }
}

/*
 * Tracks a Delhivery waybill by fetching a JSON tracking response and turning its scan list into
 * ClaseEstado entries. Update reads three things from the first element of data: the delivered
 * flag kept in auxBool, the estimated delivery time and the scans. IsEntregado just returns that
 * cached flag, so it reflects only the last response that got far enough to set it. Both
 * constructors run Initialize after the base constructor, so numSeguimiento is already set when
 * the browse URL is built.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDelhivery : ClaseDeliverParser
    {
        public ClaseDeliverDelhivery()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDelhivery(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The browse URL embeds numSeguimiento, so ChangeDataURL repeats this assignment to
            // rebuild it when the number may have changed.
            urlToNavigate = "http://www.delhivery.com/track/package/" + numSeguimiento;
            nombreProv = "DelhiVery";
            pathImage = "ms-appx:///Assets/Icons/delhivery-icon.png";
            providerColorBackground = "#FFEE3C26";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.delhivery.com/track/package/" + numSeguimiento;
        }

        /// <summary>
        /// Verifica actualizacion y da formato al estado. Por defecto no lo guarda
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            // With no network nothing is fetched and error becomes -2, while estados, auxBool and
            // timeEstimated keep their previous values.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error stays 0 on success, becomes -1 when any step below throws, and -2 when
                    // there is no network. isUpdating is cleared after the whole if/else,
                    // whichever path runs.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    HttpClient client = new HttpClient();
                    // The JSON comes from the tracking API, not from urlToNavigate, which is only
                    // the page shown for browsing.
                    HttpContent contentPage = (await client.GetAsync("https://uxxbqylwa3.execute-api.ap-southeast-1.amazonaws.com/prod/track?waybillId=" + numSeguimiento)).Content;
                    string content = null;
                    Stream stream = await contentPage.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream)) {
                        content = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(content))
                    {
                        // The raw response is stored first so that, if parsing throws, the catch
                        // block puts the exception text in front of it and both stay available.
                        errorString = content;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackageDelhivery delhiveryContainer = JsonConvert.DeserializeObject<PackageDelhivery>(content);
                        if (delhiveryContainer != null)
                        {
                            if (delhiveryContainer.data.Count > 0)
                            {
                                // ToLower makes the comparison case-insensitive, so "Delivered" or
                                // "DELIVERED" set auxBool to true, and a null status string gives
                                // false.
                                auxBool = delhiveryContainer.data[0].status.status != null ? delhiveryContainer.data[0].status.status.ToLower() == "delivered" : false;
                            }
                            if (delhiveryContainer.data[0].estimatedDate != null)
                            {
                                try
                                {
                                    // Parsing with the "en" culture and then taking DateTime keeps
                                    // the clock time as written and drops any offset. An
                                    // unparsable value is ignored, and timeEstimated keeps its
                                    // previous value.
                                    DateTimeOffset valor = DateTimeOffset.Parse(delhiveryContainer.data[0].estimatedDate, new System.Globalization.CultureInfo("en"));
                                    timeEstimated = valor.DateTime;
                                }
                                catch { }
                            }

                            foreach (DelhiveryScans scanItem in delhiveryContainer.data[0].scans)
                            {
                                DateTime fechaEstado = new DateTime();
                                // Unlike the estimated date, a scan time that fails to parse is
                                // not caught here, so it aborts the update with error -1 and no
                                // states are stored.
                                fechaEstado = DateTimeOffset.Parse(scanItem.scanDateTime, new System.Globalization.CultureInfo("en")).DateTime;

                                string descripcion = scanItem.instructions;
                                DateTime fecha = fechaEstado;
                                // Each scan's time and location text go to
                                // GetCoordinatesFromLugar, and the result is awaited before the
                                // next scan, so lookups run one after another.
                                ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fechaEstado, scanItem.scannedLocation));
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                _estados.Add(estado);
                            }
                        }

                        // Scans keep the order the API returns them in, and CheckEstados receives
                        // the whole list at once.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The current state is taken from the end of the stored list, and the method returns
            // null when nothing is stored.
            return estados.Count > 0 ? estados.Last() : null;
        }

        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }

    public class PackageDelhivery
    {
        public List<DelhiveryData> data { get; set; }
    }

    public class DelhiveryData
    {
        public DelhiveryStatus status { get; set; }
        public string estimatedDate { get; set; }
        public List<DelhiveryScans> scans { get; set; }
    }

    public class DelhiveryStatus { 
        public string status { get; set; }
    }

    public class DelhiveryScans { 
        public string scanDateTime { get; set; }
        public string scannedLocation { get; set; }
        public string instructions { get; set; }
    }
}

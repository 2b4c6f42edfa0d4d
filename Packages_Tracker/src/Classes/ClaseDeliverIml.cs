/*
 * Tracks IML parcels by asking global.cainiao.com for a JSON detail record in English. Each entry
 * in the first module's detailList becomes a ClaseEstado. A place name in square brackets is moved
 * out of the description and geocoded. The error, isUpdating and isUpdated flags follow the same
 * pattern as the other providers.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverIML : ClaseDeliverParser
    {
        HttpClient client;

        public ClaseDeliverIML() : base(false) { Initialize(); }
        public ClaseDeliverIML(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            urlToNavigate = "https://iml.ru/status";

            nombreProv = "IML";
            pathImage = "ms-appx:///Assets/Icons/iml-icon.png";
            providerColorBackground = "#FFFFC552";
            providerColorForeground = "#FF3B4656";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://iml.ru/status";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
                    // The Host and Referer headers match the Cainiao detail page for this tracking
                    // number.
                    HttpResponseMessage httpResponse = await new HttpClient(httpClientHandler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept","application/json, text/plain, */*" },
                            { "Accept-Encoding","gzip" },
                            { "User-Agent",App.agent },
                            { "Host","global.cainiao.com" },
                            { "Connection","Keep-Alive" },
                            { "Cookie","lang=en" },
                            { "Referer","https://global.cainiao.com/newDetail.htm?mailNoList=" + numSeguimiento + "&otherMailNoList=" }
                        }
                    }
                    .GetAsync("https://global.cainiao.com/global/detail.json?mailNos=" + numSeguimiento + "&lang=en-US");

                    string result = await GetContent(httpResponse, false, "UTF-8", false);

                    if(!string.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> nuevosEstados = new List<ClaseEstado>();
                        PackageCainiao package = JsonConvert.DeserializeObject<PackageCainiao>(result);

                        // Only the first module is read. If it or its detailList is empty,
                        // CheckEstados still runs with an empty list.
                        if (package != null && package.module.Count > 0 && package.module[0].detailList.Count > 0)
                            foreach(CainiaoDetailList s in package.module[0].detailList)
                            {
                                // auxBool is ORed, so once any entry reads "signin" it stays true.
                                // This method never sets it back to false.
                                if(!string.IsNullOrEmpty(s.desc))
                                    auxBool = auxBool || s.desc.ToLower() == "signin";

                                DateTime date = new DateTime();

                                // The time is parsed with the device's current culture, so the
                                // accepted formats depend on its locale.
                                DateTimeOffset dateOffset = DateTimeOffset.Parse(s.time, CultureInfo.CurrentCulture);
                                date = dateOffset.DateTime;

                                string desc = s.desc;
                                string lugar = "";

                                // Given "Arrived at sort center [Moscow]", lugar goes "[Moscow]",
                                // then "[Moscow", then "Moscow". Removing it and the brackets,
                                // then trimming, leaves desc as "Arrived at sort center".
                                if (s.desc.Contains("["))
                                {
                                    lugar = s.desc.Substring(s.desc.IndexOf("["));
                                    lugar = lugar.Substring(0, lugar.IndexOf("]")).Replace("[", "");

                                    desc = s.desc.Replace(lugar, "").Replace("[", "").Replace("]", "").Trim();
                                }

                                // When there are no brackets, an empty lugar is passed for
                                // geocoding.
                                ClaseEstado estado = new ClaseEstado(desc, date, await GetCoordinatesFromLugar(date, lugar));

                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                nuevosEstados.Add(estado);
                            }

                        CheckEstados(nuevosEstados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            else
                error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Here the current state is the first entry of estados, or null when there are none.
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }
    }
}

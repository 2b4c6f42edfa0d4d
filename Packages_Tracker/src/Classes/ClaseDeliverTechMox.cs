/*
 * Queries the TechMox tracking backend over GraphQL and turns the first package's tracking history
 * into ClaseEstado entries. Update posts a fixed GetShipmentForTracking query with the tracking
 * number as its variable. It reads the reply through GetContent and deserializes it into the
 * PackageTechMox model at the bottom, which declares only the fields used here. Each tracking
 * entry becomes a state with a translated status, a parsed timestamp and a place built from the
 * distribution centre or the address, and the list goes to CheckEstados. Delivery is not read from
 * the states: Update stores the first package's own status in auxBool, and IsEntregado returns it.
 */
#nullable disable
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTechMox : ClaseDeliverParser
    {
        public ClaseDeliverTechMox() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTechMox(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // This is the web page shown to the user; the data itself is posted to a different
            // host in Update.
            urlToNavigate = "https://tracking.techmox.io/shipments/" + numSeguimiento;
            nombreProv = "TechMox";
            pathImage = "ms-appx:///Assets/Icons/techmox-icon.png";
            providerColorBackground = "#FFFBDD00";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tracking.techmox.io/shipments/" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // Only gzip is decompressed automatically, matching the Accept-Encoding header
                    // sent.
                    HttpClient httpClient = new(new HttpClientHandler
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip,
                    });

                    httpClient.DefaultRequestHeaders.Add("Accept", "*/*");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    // The Host header names the API host the query is posted to, not the tracking
                    // page host named by Referer and Origin.
                    httpClient.DefaultRequestHeaders.Add("Host", "api.vamox.io");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://tracking.techmox.io/");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://tracking.techmox.io");

                    // The tracking number is spliced straight into the JSON text of the variables
                    // object; the query asks for many fields, but only packages, their status and
                    // packagesTracking are read below.
                    StringContent content = new(
                        "{\"operationName\":\"GetShipmentForTracking\",\"variables\":{\"tracking_number\":\"" + numSeguimiento + "\"},\"query\":\"query GetShipmentForTracking($tracking_number: String!) {\\n  getShipmentForTracking(tracking_number: $tracking_number) {\\n    id\\n    uuid\\n    tracking_number\\n    reference_number\\n    date\\n    status\\n    weight\\n    external_data\\n    number_of_packages\\n    number_of_delivery_attempts\\n    notes\\n    type\\n    distributor {\\n      name\\n      distributionCenter {\\n        id\\n        uuid\\n        name\\n        address {\\n          id\\n          street\\n          formatted_address\\n          __typename\\n        }\\n        __typename\\n      }\\n      __typename\\n    }\\n    destination {\\n      id\\n      street\\n      formatted_address\\n      city\\n      postal_code\\n      country\\n      name\\n      geolocation_latitude\\n      geolocation_longitude\\n      changed_from_tracking\\n      changed_from_tracking_at\\n      province {\\n        id\\n        name\\n        __typename\\n      }\\n      __typename\\n    }\\n    destinationPickupStore {\\n      id\\n      __typename\\n    }\\n    destinationLocker {\\n      id\\n      __typename\\n    }\\n    proofOfDelivery {\\n      id\\n      name\\n      document_number\\n      comments\\n      delivery_type\\n      updated_at\\n      created_at\\n      __typename\\n    }\\n    proofsOfDelivery {\\n      id\\n      name\\n      document_number\\n      comments\\n      delivery_type\\n      updated_at\\n      created_at\\n      __typename\\n    }\\n    files {\\n      id\\n      path\\n      encode_file\\n      __typename\\n    }\\n    packages {\\n      status\\n      packagesTracking {\\n        id\\n        status\\n        tracked\\n        distributionCenter {\\n          id\\n          uuid\\n          name\\n          address {\\n            id\\n            formatted_address\\n            __typename\\n          }\\n          __typename\\n        }\\n        address {\\n          id\\n          formatted_address\\n          geolocation_longitude\\n          geolocation_latitude\\n          __typename\\n        }\\n        createdBy {\\n          id\\n          full_name\\n          __typename\\n        }\\n        created_by_client\\n        created_at\\n        __typename\\n      }\\n      __typename\\n    }\\n    account {\\n      accountsConfiguration {\\n        file {\\n          id\\n          encode_file\\n          __typename\\n        }\\n        communicationLogo {\\n          id\\n          encode_file\\n          __typename\\n        }\\n        primary_color\\n        secondary_color\\n        __typename\\n      }\\n      __typename\\n    }\\n    __typename\\n  }\\n}\\n\"}",
                        Encoding.UTF8,
                        "application/json");

                    HttpResponseMessage response;
                    response = await httpClient.PostAsync("https://api.vamox.io/graphql", content);

                    var result = await GetContent(response, false, "UTF-8", false);

                    if (!string.IsNullOrEmpty(result))
                    {
                        errorString = result;

                        List<ClaseEstado> _estados = new();

                        // Newtonsoft ignores by default any reply fields the model classes do not
                        // declare, so the large query result maps onto this small model.
                        PackageTechMox tempPackage = JsonConvert.DeserializeObject<PackageTechMox>(result);

                        // A null data or getShipmentForTracking, or a null packages list, throws
                        // here and ends in the catch with error -1; an empty packages list goes
                        // straight to CheckEstados with no states.
                        if (tempPackage != null && tempPackage.data.getShipmentForTracking.packages.Count > 0)
                        {
                            // The status is compared in lower case, so "DELIVERED" and "delivered"
                            // both set auxBool to true and any other value sets it to false; an
                            // update that finds no package leaves the previous value.
                            auxBool = tempPackage.data.getShipmentForTracking.packages.First().status.ToLower() == "delivered";

                            // Only the first package's history is read; any further packages are
                            // ignored.
                            foreach (TechMoxPackagesTracking item in tempPackage.data.getShipmentForTracking.packages.First().packagesTracking)
                            {
                                DateTime fecha = new();
                                string lugar = string.Empty;

                                // created_at is read with English culture rules and the offset is
                                // dropped.
                                fecha = DateTimeOffset.Parse(item.created_at, new CultureInfo("en")).DateTime;

                                // Place preference: the distribution centre name, followed by its
                                // DecodeFromUnicode-processed address in parentheses when it has
                                // one; failing a centre, the item's own address; otherwise an
                                // empty string.
                                if (item.distributionCenter != null)
                                {
                                    lugar = item.distributionCenter.name;

                                    if (item.distributionCenter.address != null)
                                    {
                                        lugar += $" ({DecodeFromUnicode(item.distributionCenter.address.formatted_address)})";
                                    }
                                }
                                else if (item.address != null)
                                {
                                    lugar = DecodeFromUnicode(item.address.formatted_address);
                                }

                                // The raw status code is replaced by its label from
                                // TranslateStatus before the state is stored.
                                ClaseEstado tempEstado = new(TranslateStatus(item.status), fecha, await GetCoordinatesFromLugar(fecha, lugar));
                                tempEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                _estados.Add(tempEstado);
                            }
                        }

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

        /// <summary>
        /// Maps API status codes to Spanish labels by exact, case-sensitive match; unmatched codes
        /// are returned unchanged, and a null status falls through to the discard arm and comes
        /// back as null.
        /// </summary>
        private string TranslateStatus(string estado) => estado switch
        {
            "HUB" => "En almacén",
            "OUT_FOR_DELIVERY" => "En reparto",
            "FAILED" => "Entrega fallida",
            "BLOCKED" => "Bloqueado",
            "FOR_RETURN" => "En devolución",
            "RETURNED" => "Devuelto",
            "DELIVERED" => "Entregado",
            _ => estado
        };

        /// <summary>
        /// Returns the flag set by the last Update that found a package; no text in the stored
        /// states is checked.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Empty estados gives null; otherwise the last stored entry is the current one.
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }
    }

    /// <summary>
    /// These model classes mirror only the path
    /// data.getShipmentForTracking.packages[].packagesTracking[], plus the status and place fields
    /// that Update reads.
    /// </summary>
    public class PackageTechMox
    {
        public TechMoxData data { get; set; }
    }

    public class TechMoxData
    {
        public TechMoxGetShipmentForTracking getShipmentForTracking { get; set; }
    }

    public class TechMoxGetShipmentForTracking
    {
        public List<TechMoxPackages> packages { get; set; }
    }

    public class TechMoxPackages
    {
        public string status { get; set; }
        public List<TechMoxPackagesTracking> packagesTracking { get; set; }
    }

    public class TechMoxPackagesTracking
    {
        public string status { get; set; }
        public string created_at { get; set; }
        public TechMoxDistributionCenter distributionCenter { get; set; }
        public TechMoxAddress address { get; set; }
    }

    public class TechMoxDistributionCenter
    {
        public string name { get; set; }
        public TechMoxAddress address { get; set; }
    }

    public class TechMoxAddress
    {
        public string formatted_address { get; set; }
    }
}

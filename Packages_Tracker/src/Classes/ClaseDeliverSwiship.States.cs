/*
 * Supplies the Swiship tracker's delivered check, its choice of current state, and a helper that
 * pulls a translated event text out of a raw translations string. It also declares the JSON shapes
 * for Swiship package info and tracking events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Android.Accounts;
using Android.Speech;
using Android.Webkit;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using static System.Net.WebRequestMethods;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using File = Java.IO.File;

namespace Classes
{
    public partial class ClaseDeliverSwiship : ClaseDeliverParser
    {         
        public override bool IsEntregado()
        {
            // Delivered is decided by the shared IsDelivered check, given the single keyword
            // "delivered".
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when no states are loaded; otherwise the first entry in list order, so
            // the list order decides which event counts as current.
            if (estados == null) return null;
            else return estados.FirstOrDefault();
        }
        /// <summary>
        /// Finds the description in the text, skips to the next colon, and returns the trimmed text
        /// between the next two double quotes. Example: with `"Delivered": "Entregado"`, the text
        /// after "Delivered" is `": "Entregado"`, after the colon it is ` "Entregado"`, and after
        /// the first quote it is `Entregado"`, so the result is "Entregado".
        /// </summary>
        private string GetDetailEvent(string eventDescription, string listTranslations)
        {
            try
            {
                // Unknown descriptions are returned unchanged.
                if (!listTranslations.Contains(eventDescription))
                {
                    return eventDescription;
                }
                var description = listTranslations.Substring(listTranslations.IndexOf(eventDescription) + eventDescription.Length);
                description = description.Substring(description.IndexOf(":") + 1); // Move cursor until :
                description = description.Substring(description.IndexOf(@"""") + 1); // Move to first " position
                description = description.Substring(0, description.IndexOf(@"""")).Trim(); // Move to second " position, we got the string inside 
                return description;
            }
            catch
            {
                // A null argument or a missing closing quote makes a call throw, and the caller
                // then gets the original description back.
                return eventDescription;
            }
        }
    }
    public class PackageSwishipPackageInfo
    {
        public List<SwishipPackageInfoList>? packageInfoList { get; set; }
    }

    public class SwishipPackageInfoList
    {
        public string? estimatedArrivalDate { get; set; }
        public string? shipMethod { get; set; }
        public string? trackingNumber { get; set; }
        public string? displayableCarrierName { get; set; }
    }
    /// <summary>
    /// Tracking response: trackingEvents holds one entry per event, with address, date and
    /// description kept as raw strings.
    /// </summary>
    public class PackageSwiship
    {
        public List<SwishipTrackingEvents>? trackingEvents { get; set; }
    }
    public class SwishipTrackingEvents
    {
        public string? eventAddress { get; set; }
        public string? eventDate { get; set; }
        public string? eventDescription { get; set; }
    }
}

/*
 * Reports connectivity from the Android ConnectivityManager in two ways. GetNetworkStatus checks
 * whether the active network advertises the Internet capability. GetIsNetworkAvailable reads the
 * ActiveNetworkInfo connected flag and turns any exception into false. Neither keeps state; both
 * fetch the service from the application context on each call.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Util;
using Classes;
using System;

namespace Classes
{
    public static class NetworkStatusMonitor
    {
        public static NetworkState GetNetworkStatus()
        {
            NetworkState networkState = NetworkState.Unknown;

            var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
            var activeNetwork = connectivityManager.ActiveNetwork;
            var networkCapabilities = connectivityManager.GetNetworkCapabilities(activeNetwork);
            // Null capabilities, as when there is no active network, give Disconnected; Unknown is
            // only the starting value and is never returned.
            var hasInternet = networkCapabilities != null && networkCapabilities.HasCapability(NetCapability.Internet);
            if (hasInternet)
            { 
                networkState = NetworkState.Connected;
            }
            else
            {
                networkState = NetworkState.Disconnected;
            }

            return networkState;
        }
        public static bool GetIsNetworkAvailable()
        {
            try
            {
                var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
                return connectivityManager.ActiveNetworkInfo.IsConnected;
            }
            catch (Exception ex)
            {
                Log.Debug("NetworkStatusMonitor.GetIsNetworkAvailable", ex.ToString());
                return false;
            }
        }
    }
}

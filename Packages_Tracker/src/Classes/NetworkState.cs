/*
 * Names the possible network connection states, telling Wi-Fi apart from mobile data.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Provider;

namespace Classes
{
    public enum NetworkState { Unknown, ConnectedWifi, ConnectedData, Connected, Disconnected }
}

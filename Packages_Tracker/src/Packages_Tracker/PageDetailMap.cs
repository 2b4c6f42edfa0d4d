/*
 * Plots a delivery's route on a Google map inside a fragment. OnCreateView inflates the MapView
 * once, passes it the saved state and asks for the map asynchronously; OnMapReady then draws the
 * distinct locations as markers joined by a polyline and animates to the last plotted point.
 * Redraws go through the parameterless OnMapReady with the map already held, and resume, pause and
 * destroy are forwarded to the MapView. LocationJSON is a plain data holder with JSON-shaped
 * property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using Classes;
using Newtonsoft.Json;
using Android.Util;
using System.Net.Http;

namespace Packages_Tracker
{
    public class PageDetailMap : Fragment, IOnMapReadyCallback
    {

        /// <summary>
        /// Null until the map callback arrives, which makes the zoom methods and the click handler
        /// do nothing.
        /// </summary>
        private GoogleMap mMap;
        private MapView mMapView;
        /// <summary>
        /// Once true, OnCreateView returns the cached mView instead of inflating a new map;
        /// UpdateOnNextView clears it.
        /// </summary>
        private bool isCreated = false;
        private View mView;
        private ClaseDeliverTracker deliver;
        /// <summary>
        /// Read and written through SetIsChanged and IsChanged; OnMapReady resets it after drawing.
        /// </summary>
        bool isChanged;
        /// <summary>
        /// Last point plotted by OnMapReady and the target of the parameterless ZoomOnMapPoint.
        /// </summary>
        LatLng lastPoint;

        bool defaultConstructor;

        public PageDetailMap()
        {
            defaultConstructor = true;
        }

        public PageDetailMap(ClaseDeliverTracker deliver)
        {
            this.deliver = deliver;
            defaultConstructor = false;
        }

        /// <summary>
        /// Leaves deliver null while defaultConstructor stays false, so the view is inflated but
        /// OnMapReady draws nothing.
        /// </summary>
        public PageDetailMap(PackageDetailActivity activity)
        {

        }


        public void UpdateOnNextView()
        {
            isCreated = false;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without a delivery no MapView is created; the lifecycle overrides skip forwarding on
            // the same flag.
            if (defaultConstructor)
                return null;

            if (isCreated)
                return mView;

            View view = inflater.Inflate(Resource.Layout.tab_detail_map, container, false);
            mView = view;
            mMapView = (MapView)view.FindViewById(Resource.Id.map);
            // A MapView must receive the fragment's lifecycle calls, starting with OnCreate,
            // before it can show a map.
            mMapView.OnCreate(savedInstanceState);

            //Event to update map
            mMapView.GetMapAsync(this);

            isCreated = true;
            return mView;
        }

        private void SetUpMapIfNeeded()
        {
        }

        public void SetIsChanged(bool isChanged)
        {
            this.isChanged = isChanged;
        }
        public bool IsChanged()
        {
            return isChanged;
        }

        /// <summary>
        /// Chamado ao carregar mapa pela 1ª vez (xamarin não permite passagem de parâmetros nesse método!)
        /// </summary>
        public void OnMapReady()
        {
            // Re-runs the drawing with the map obtained earlier; returns at once if the map has
            // not arrived yet.
            OnMapReady(this.mMap);
        }

        /// <summary>
        /// Método chamado sempre que se altera o estado do pacote
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            this.mMap = googleMap;

            if (this.mMap == null)
                return;
            if (deliver == null)
                return;


            mMap.UiSettings.MapToolbarEnabled = true;

            // Distinct relies on ClaseLocation's equality to drop repeated locations before they
            // are numbered.
            List<ClaseLocation> locations = deliver.GetLocations().Distinct().ToList();
            if (locations.Count == 0)
                return;

            BitmapDescriptor greenMarker = GetMarkerIconFromDrawable(Activity.GetDrawable(Resource.Drawable.ic_map_point_green));
            BitmapDescriptor blueMarker = GetMarkerIconFromDrawable(Activity.GetDrawable(Resource.Drawable.ic_map_point));
            BitmapDescriptor redMarker = GetMarkerIconFromDrawable(Activity.GetDrawable(Resource.Drawable.ic_map_point_red));


            // InvokeColor expects a color value, so the theme attribute is resolved to its color
            // first.
            PolylineOptions polyLineOptions = new PolylineOptions()
                .InvokeColor(AndroidX.Core.Content.ContextCompat.GetColor(Activity, ThemeHandler.GetAttribColorResource(Activity, Resource.Attribute.polyline_map)));

            CameraUpdate cameraUpdate = null;

            // Numbers plotted points from 1; continue skips the increment, so a point with a zero
            // coordinate uses no number, while one that throws does.
            int locationCounter = 1;
            foreach (var item in locations)
            {
                try
                {
                    // A zero latitude or longitude counts as no position: (0, 12.5) is skipped,
                    // neither marked nor joined into the line.
                    if (item.locLat == 0 || item.locLong == 0)
                        continue;


                    MarkerOptions markerOptions;

                    LatLng point = new LatLng(item.locLat, item.locLong);
                    lastPoint = point;

                    // The first plotted point is green; for a delivered package the point whose
                    // counter equals the list count is red and drawn above the rest; others are
                    // blue and centred on their position. With one location, green wins.
                    if (locationCounter == 1) // Primeira localização
                    {
                        markerOptions = new MarkerOptions()
                            .SetTitle(item.location)
                            .SetPosition(point)
                            .SetIcon(greenMarker)
                            .InvokeZIndex(2);
                    }
                    else if (deliver.entregado && locationCounter == locations.Count) //última localização
                    {
                        markerOptions = new MarkerOptions()
                            .SetTitle(item.location)
                            .SetPosition(point)
                            .SetIcon(redMarker)
                            .Anchor(0.25f, 0.8f)
                            .InvokeZIndex(3);
                    }
                    else // outros pontos
                    {
                        markerOptions = new MarkerOptions()
                           .SetTitle(item.location)
                           .SetPosition(point)
                           .SetIcon(blueMarker)
                           .Anchor(0.5f, 0.5f)
                           .InvokeZIndex(1);
                    }


                    Marker marker = mMap.AddMarker(markerOptions);
                    if (marker != null)
                        marker.ShowInfoWindow();

                    polyLineOptions.Add(point);
                    // Overwritten on each point, so the camera ends on the last plotted one at
                    // zoom 4.
                    cameraUpdate = CameraUpdateFactory.NewLatLngZoom(point, 4.0f);
                }
                catch (Exception e)
                {
                    // A failure at one point is logged and the loop goes on with the next.
                    Log.Debug("d", e.ToString());
                }
                locationCounter++;
            }
            // A point joins the line only together with setting cameraUpdate, so cameraUpdate is
            // non-null whenever this branch runs.
            if (polyLineOptions.Points.Count > 0)
            {
                mMap.AddPolyline(polyLineOptions);
                mMap.AnimateCamera(cameraUpdate);
            }
            mMap.MarkerClick += MMap_MarkerClick;

            isChanged = false;
        }

        /// <summary>
        /// Centres on the clicked marker at the closer zoom 7, against the overview zoom 4 used
        /// after drawing.
        /// </summary>
        private void MMap_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            if (mMap == null)
                return;

            LatLng latLng = e.Marker.Position;
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(latLng, 7.0f);
            mMap.AnimateCamera(cameraUpdate);
            e.Marker.ShowInfoWindow();
        }

        public void ZoomOnMapPoint(double latitude, double longitude)
        {
            if (mMap == null)
                return;

            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(new LatLng(latitude, longitude), 7.0f);
            mMap.AnimateCamera(cameraUpdate);
        }

        /// <summary>
        /// Returns to the last plotted point at the overview zoom 4; does nothing before the first
        /// draw.
        /// </summary>
        public void ZoomOnMapPoint()
        {
            if (lastPoint == null || mMap == null)
                return;

            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(lastPoint, 4.0f);
            mMap.AnimateCamera(cameraUpdate);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Guarded because the parameterless constructor leaves mMapView unset.
            if (!defaultConstructor)
                mMapView.OnResume();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (!defaultConstructor)
                mMapView.OnDestroy();

        }

        public override void OnPause()
        {
            base.OnPause();
            if (!defaultConstructor)
                mMapView.OnPause();
        }

        /// <summary>
        /// Draws the drawable onto an ARGB_8888 bitmap of its intrinsic size, so a 48 by 48 icon
        /// gives a 48 by 48 bitmap, since the map API takes bitmaps rather than drawables.
        /// </summary>
        private BitmapDescriptor GetMarkerIconFromDrawable(Drawable drawable)
        {
            Canvas canvas = new Canvas();
            Bitmap bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
            canvas.SetBitmap(bitmap);
            drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            drawable.Draw(canvas);
            return BitmapDescriptorFactory.FromBitmap(bitmap);
        }
    }
    #region Map
    /// <summary>
    /// Classe auxiliar osmnominatim API
    /// </summary>
    public class LocationJSON
    {
        /// <summary>
        /// Snake-case names let Newtonsoft.Json, imported here, bind same-named JSON fields without
        /// attributes.
        /// </summary>
        public string place_id { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public string display_name { get; set; }
    }
    #endregion

}

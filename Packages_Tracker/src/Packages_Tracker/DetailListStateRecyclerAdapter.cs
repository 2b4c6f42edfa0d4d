/*
 * Binds the events of one date group: state text, time, place, destination and an observation,
 * each shown or hidden by the event's visibility flags. The place label turns blue when the event
 * has coordinates, and a provider badge with its colours, name and tracking number appears when
 * the event asks for one. The outer adapter creates one instance per group and passes the group's
 * offset in the flat event list. This file also defines a layout manager that cannot scroll.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using AndroidX.Fragment.App;
using System;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// Reports that it cannot scroll in either direction, so a list using it never scrolls by
    /// itself.
    /// </summary>
    public class LinearLayoutManagerNoScroll : LinearLayoutManager
    {
        public LinearLayoutManagerNoScroll(Context context) : base(context) { }
        public override bool CanScrollVertically()
        {
            return false;
        }
        public override bool CanScrollHorizontally()
        {
            return false;
        }

    }


    public class DetailListStateRecyclerAdapter : RecyclerView.Adapter
    {
        private List<ClaseEstado> mListEstados;
        private RecyclerView mRecyclerView;
        private Context mContext;
        /// <summary>
        /// Offset of this group's first event in the flat event list, as passed by the outer
        /// adapter.
        /// </summary>
        private int mInitialPosition;

        public override int ItemCount => mListEstados.Count;

        public DetailListStateRecyclerAdapter(List<ClaseEstado> listEstados, RecyclerView recyclerView, Context context, int initialPosition)
        {
            mListEstados = listEstados;
            mRecyclerView = recyclerView;
            mContext = context;
            mInitialPosition = initialPosition;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var stateHolder = holder as StateView;
            ClaseEstado estado = mListEstados[position];
            stateHolder.mTxtEstado.Text = estado.estado;
            stateHolder.mTxtHora.Text = estado.hora;
            stateHolder.mTxtLugar.Text = estado.lugar;

            //Change lugar font color if has location
            if ((estado.lugarLat != 0) || (estado.lugarLong != 0))
            {
                // Resolves the lightblue theme attribute to the colour resource it refers to, then
                // loads that colour. A latitude and longitude that are both zero count as no
                // location.
                TypedValue typedValue = new TypedValue();
                mContext.Theme.ResolveAttribute(Resource.Attribute.lightblue, typedValue, true);
                int colorBlue = typedValue.ResourceId;
                stateHolder.mTxtLugar.SetTextColor(mContext.Resources.GetColor(colorBlue));
            }

            stateHolder.mTxtLugarTo.Text = estado.lugarTo;
            stateHolder.mTxtObservacion.Text = estado.observacion;
            stateHolder.mGridLugar.Visibility = estado.visLugar;
            stateHolder.mGridLugarTo.Visibility = estado.visLugarTo;
            stateHolder.mTxtObservacion.Visibility = estado.visObservacion;
            // The separator is hidden only under the group's last row: with 3 events, rows 0 and 1
            // show it and row 2 hides it.
            stateHolder.mSeparator.Visibility = position == mListEstados.Count - 1 ? ViewStates.Gone : ViewStates.Visible;
            stateHolder.mGrdMultiIndicator.Visibility = estado.showProviderColors ? ViewStates.Visible : ViewStates.Gone;
            if (estado.showProviderColors) 
            {
                var background = stateHolder.mProviderIndicator.Background;
                // Only a background of exactly GradientDrawable type is recoloured, with an
                // 8-pixel stroke. The colour filter below applies either way.
                if (background.GetType() == typeof (GradientDrawable))
                {
                    GradientDrawable mDrawable = (GradientDrawable)background;
                    // Converters turns the provider's colour strings into colour values.
                    mDrawable.SetColor(Converters.GetColorFromString(estado.providerColorForeground));
                    mDrawable.SetStroke(8, Converters.GetColorFromString(estado.providerColorBackground));
                }
                stateHolder.mProviderIndicator.SetColorFilter(Converters.GetColorFromString(estado.providerColorForeground), PorterDuff.Mode.DstOver);
                // A name longer than 10 characters is cut to 10 and gets "...". A 12-character
                // name becomes its first 10 characters plus the dots, 13 characters in all.
                stateHolder.mTxtProviderIndicator.Text = estado.nombreProv.Length > 10 ? estado.nombreProv.Substring(0, 10) + "..." : estado.nombreProv;
                stateHolder.mTxtNumSegIndicator.Text = estado.numSeguimiento;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_state_detail_view, parent, false);

            TextView mTxtHora = v.FindViewById<TextView>(Resource.Id.horaEstado);
            TextView mTxtEstado = v.FindViewById<TextView>(Resource.Id.estado);
            TextView mTxtObservacion = v.FindViewById<TextView>(Resource.Id.observacion);
            TextView mTxtLugar = v.FindViewById<TextView>(Resource.Id.lugarEstado);
            TextView mTxtLugarTo = v.FindViewById<TextView>(Resource.Id.lugarEstadoTo);
            LinearLayout mGridLugar = v.FindViewById<LinearLayout>(Resource.Id.grdLugar);
            LinearLayout mGridLugarTo = v.FindViewById<LinearLayout>(Resource.Id.grdLugarTo);
            LinearLayout mGrdMultiIndicator = v.FindViewById<LinearLayout>(Resource.Id.grdMultipledataIndicator);
            ImageView mProviderIndicator = v.FindViewById<ImageView>(Resource.Id.indicatorProvider);
            TextView mTxtProviderIndicator = v.FindViewById<TextView>(Resource.Id.txtView_ProviderIndicator);
            TextView mTxtNumSegIndicator = v.FindViewById<TextView>(Resource.Id.txtView_NumSegIndicador);
            View mSeparator = v.FindViewById<View>(Resource.Id.separator);

            StateView stateHolder = new StateView(v)
            {
                mTxtHora = mTxtHora,
                mTxtEstado = mTxtEstado,
                mTxtObservacion = mTxtObservacion,
                mTxtLugar = mTxtLugar,
                mTxtLugarTo = mTxtLugarTo,
                mGridLugar = mGridLugar,
                mGridLugarTo = mGridLugarTo,
                mSeparator = mSeparator,
                mGrdMultiIndicator = mGrdMultiIndicator,
                mProviderIndicator = mProviderIndicator,
                mTxtProviderIndicator = mTxtProviderIndicator,
                mTxtNumSegIndicator = mTxtNumSegIndicator
            };

            return stateHolder;
        }

        public void UpdateList(List<ClaseEstado> newList)
        {
            // Same guard as the group list: the update is applied only while the list is idle and
            // not laying out, and otherwise it is not applied.
            if (!mRecyclerView.IsComputingLayout && mRecyclerView.ScrollState == RecyclerView.ScrollStateIdle)
            {
                var diffCallback = new ClaseEstadoDiffCallback(mListEstados, newList);
                var diffResult = DiffUtil.CalculateDiff(diffCallback, true);

                mListEstados = newList;
                diffResult.DispatchUpdatesTo(this);
            }
        }
    }

    /// <summary>
    /// Holds the views of one event row, looked up once when the row is created.
    /// </summary>
    public class StateView : RecyclerView.ViewHolder
    {
        public Android.Views.View mStateView { get; set; }
        public ImageView mProviderIndicator { get; set; }
        public LinearLayout mGrdMultiIndicator { get; set; }
        public TextView mTxtProviderIndicator { get; set; }
        public TextView mTxtNumSegIndicator { get; set; }
        public TextView mTxtHora { get; set; }
        public TextView mTxtEstado { get; set; }
        public TextView mTxtLugar { get; set; }
        public TextView mTxtLugarTo { get; set; }
        public TextView mTxtObservacion { get; set; }
        public LinearLayout mGridLugar { get; set; }
        public LinearLayout mGridLugarTo { get; set; }
        public Android.Views.View mSeparator { get; set; }
        
        public StateView(Android.Views.View view) : base(view)
        {
            mStateView = view;
        }
    }

}

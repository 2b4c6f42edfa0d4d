/*
 * Callback contract for normal and long clicks on an item, identified by its position.
 */
using Android.Views;

namespace Packages_Tracker
{
    public interface ClickListener
    {
        void OnItemClick(View view, int position);
        void OnLongItemClick(View view, int position);
    }
}

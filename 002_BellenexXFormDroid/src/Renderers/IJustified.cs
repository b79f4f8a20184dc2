/*
 * Contract exposing an Android TextView and a float MaxProportion value.
 */
using Android.Widget;

namespace Bellenex.XForm.Droid.Renderers
{
    public interface IJustified
    {
        TextView TextView { get; }
        float MaxProportion { get; }
    }
}

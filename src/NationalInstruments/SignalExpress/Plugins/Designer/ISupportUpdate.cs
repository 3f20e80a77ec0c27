/*
 * Declares a paired BeginUpdate/EndUpdate interface that is hidden from IntelliSense listings.
 */
using System.ComponentModel;
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISupportUpdate
    {
        void BeginUpdate();
        void EndUpdate();
    }
}

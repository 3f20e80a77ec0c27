/*
 * Declares sender-and-arguments handler delegates for the Expanding/Expanded and
 * Collapsing/Collapsed event pairs, each taking its own event-arguments type.
 */
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);
}

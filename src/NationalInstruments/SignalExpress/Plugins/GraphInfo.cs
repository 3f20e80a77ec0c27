/*
 * Both constructors forward to DataViewInfo, so saved data holds only the base keys, and loading
 * still needs a DataViewStreamingContext to resolve the signals.
 */
using System;

using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
/// <summary>
/// Graph display with only the base settings.
/// </summary>
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<GraphInfo>))]
[Serializable]
public class GraphInfo : DataViewInfo
{
    public GraphInfo()
        : base()
    {
    }

    public GraphInfo(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}

}

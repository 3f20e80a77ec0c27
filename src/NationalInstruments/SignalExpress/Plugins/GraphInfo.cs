using System;

using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
/// <summary>
/// Graph display with only the base settings. It has no serialization constructor of its own.
/// </summary>
[TypeDescriptionProvider(typeof(LocalizedTypeDescriptionProviderT<GraphInfo>))]
[Serializable]
public class GraphInfo : DataViewInfo
{
    public GraphInfo()
        : base()
    {
    }
}

}

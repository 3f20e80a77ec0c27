/*
 * Data object for enum-typed values, made by mxwTask.CreateData, whose StringValue casts the
 * stored Value to string.
 */
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    #region StringData
    public class mxwStringData : mxwData
    {
        public mxwStringData(mxwTask task)
            : base(task)
        {
        }
        public string StringValue { get { return (string)Value; } }
    }
    #endregion
}

/*
 * Holds the settings and the signal list behind one data display, and lets them be cloned and
 * saved. Signals are kept in a keyed list of mxwData guarded by a private lock; AddData,
 * RemoveData and SetData raise SignalsChanged once the lock is released, and the DisplayTitle
 * setter raises DisplayNameChanged. Serialization writes only the GUIDs of the owning view and of
 * the signals. The deserializing constructor turns them back into objects through the OwningView
 * registry and through the task carried by a DataViewStreamingContext, so that context must be
 * passed in StreamingContext.Context. ParseNumericFormatMode and CreateFormatMode turn a
 * NumericFormatMode into a type name, digit count and flag and back, so subclasses can persist
 * their format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Resources;
using System.Drawing.Design;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.NetworkVariable;
using System.Windows.Forms;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
/// <summary>
/// Implements ISerializable, so stored data comes from GetObjectData and is read back by the
/// SerializationInfo constructor. Subclasses that add settings write them in their own
/// GetObjectData override and read them under the same keys in their own deserializing constructor.
/// </summary>
[Serializable]
public class DataViewInfo : VerbHelper, ICloneable, ISerializable, IFilterProperties
{
    /// <summary>
    /// Raised by the DisplayTitle setter, and only when the new title differs from the current one.
    /// </summary>
    public event EventHandler DisplayNameChanged;
    /// <summary>
    /// Raised after every AddData, RemoveData and SetData call, even when AddData finds the ID
    /// already present and changes nothing.
    /// </summary>
    public event EventHandler SignalsChanged;

    /// <summary>
    /// Lock for m_Signals and ValueIndex. The signal accessors and the Add, Remove and Set methods
    /// take it, and they raise SignalsChanged only after leaving it.
    /// </summary>
    object m_ThisLock = new object();

    string m_DisplayName;

    /// <summary>
    /// Shared object from the OwningView.GetView registry, so several data views can point at the
    /// same owner. DataViewTitle is stored here, not on this instance.
    /// </summary>
    OwningView m_OwningView;

    /// <summary>
    /// Position inside the first signal that FirstSignalValue and FirstSignalName read.
    /// SetData(signal, index) sets it, SetData(signal) resets it to 0, and SetData(list) leaves it
    /// unchanged.
    /// </summary>
    int m_ValueIndex;

    /// <summary>
    /// Signals keyed by ID. GetDataFromIndex and NumberOfDataPoints walk List in its stored order.
    /// </summary>
    KeyedList<Guid, mxwData> m_Signals = new KeyedList<Guid, mxwData>();

    /// <summary>
    /// Reads and writes the name on the shared OwningView, so every data view sharing that owner
    /// sees the change. It reads as an empty string while no owner is set.
    /// </summary>
    [Category("Appearance")]
    public string DataViewTitle
    {
        get
        {
            if (m_OwningView != null)
            {
                return m_OwningView.Name;
            }
            else
            {
                return "";
            }
        }
        set
        {
            m_OwningView.Name = value;
        }
    }

    [Category("Appearance")]
    public string DisplayTitle
    {
        get
        {
            return m_DisplayName;
        }
        set
        {
            // An equal string is ignored and raises no event.
            if (m_DisplayName != value)
            {
                m_DisplayName = value;
                Helpers.SendEvent(DisplayNameChanged, this);
            }
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int ValueIndex
    {
        get
        {
            return m_ValueIndex;
        }
        set
        {
            m_ValueIndex = value;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public OwningView OwningView
    {
        get { return m_OwningView; }
        set { m_OwningView = value; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public KeyedList<Guid, mxwData> Signals
    {
        get { return m_Signals; }
    }

    /// <summary>
    /// Counts signals, not values; NumberOfDataPoints gives the total number of values.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int NumSignals
    {
        get { return m_Signals.List.Count; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public mxwData FirstSignal
    {
        // Null when no signal is held.
        get
        {
            lock (m_ThisLock)
            {
                if (HasSignal())
                {
                    return m_Signals.List[0];
                }
            }
            return null;
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public Object FirstSignalValue
    {
        get
        {
            lock (m_ThisLock)
            {
                if (HasSignal())
                {
                    // For an array or waveform signal only the element at ValueIndex is
                    // returned, not the whole value.
                    return m_Signals.List[0].GetValue(ValueIndex);
                }
                else
                {
                    return null;
                }
            }
        }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public string FirstSignalName
    {
        get
        {
            lock (m_ThisLock)
            {
                if (HasSignal())
                {
                    return m_Signals.List[0].GetName(ValueIndex);
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Sums GetNumValues over all signals: signals with 4 and 3 values give 7. The sum is the
    /// exclusive upper limit of the flat index that GetDataFromIndex accepts.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int NumberOfDataPoints
    {
        get
        {
            lock (m_ThisLock)
            {
                int totalPoints = 0;
                foreach (mxwData d in m_Signals.List)
                {
                    totalPoints += d.GetNumValues();
                }
                return totalPoints;
            }
        }
    }

    /// <summary>
    /// Resolves the flat index to a signal and a position, then formats that entry's name and value
    /// with mode. When the index is out of range, name and value stay empty, retD is null and the
    /// result is false.
    /// </summary>
    public bool GetDataFromIndex(int index, NumericFormatMode mode, out mxwData retD, out int valueIndex, out string name, out string value)
    {
        name = "";
        value = "";
        if (GetDataFromIndex(index, out retD, out valueIndex))
        {
            name = retD.GetName(valueIndex);
            value = retD.GetValue(valueIndex, mode);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a flat index over all signals to one signal and a position within it, by subtracting
    /// each signal's value count in list order. With signals of 4 and 3 values and index 5, the
    /// first gives n=5, which is not below 4, so currCount becomes 4; the second gives n=1, so retD
    /// is the second signal and valueIndex is 1. An index at or past the total returns false, and
    /// signals with no values are passed over.
    /// </summary>
    public bool GetDataFromIndex(int index, out mxwData retD, out int valueIndex)
    {
        int currCount = 0;
        retD = null;
        valueIndex = 0;
        foreach (mxwData d in Signals.List)
        {
            int n = index - currCount;
            if (n < d.GetNumValues())
            {
                retD = d;
                valueIndex = n;
                return true;
            }
            currCount += d.GetNumValues();
        }
        return false;
    }

    /// <summary>
    /// Starts with no signals, no owner, a null display title and ValueIndex 0.
    /// </summary>
    public DataViewInfo()
    {

    }

    /// <summary>
    /// Reads the keys that GetObjectData writes. Needs context.Context to be a
    /// DataViewStreamingContext whose task hashtable maps each stored signal GUID to its data
    /// object.
    /// </summary>
    public DataViewInfo(SerializationInfo info, StreamingContext context)
    {
        try
        {

            //copy members
            ValueIndex = info.GetInt32("ValueIndex");
            DisplayTitle = info.GetString("DisplayName");
            // The owner is stored as a GUID and fetched from the shared registry, so views loaded
            // with the same GUID share one OwningView, created on first request.
            Guid ownGuid = (Guid)info.GetValue("OwningView", typeof(Guid));
            m_OwningView = OwningView.GetView(ownGuid);

            List<mxwData> signals = new List<mxwData>();
            // Keys signal0 to signalN-1 hold the signal GUIDs as strings, in the order
            // GetObjectData wrote them.
            int count = info.GetInt32("numSignals");
            DataViewStreamingContext dContext = context.Context as DataViewStreamingContext;
            for (int i = 0; i < count; i++)
            {
                string s = info.GetString("signal" + i);
                object ds = null;

                // A GUID missing from the task table is reported and skipped, so the restored list
                // can be shorter than numSignals.
                if (dContext.Task.Hashtable.TryGetValue(new Guid(s), out ds))
                {
                    signals.Add(ds as mxwData);
                }
                else
                {
                    MessageSink.Sink.DebugFail(this, "Failed to resolve data id from deserialize");
                }
            }


            // Replaces the list in one locked step and raises SignalsChanged.
            SetData(signals);
        }
        catch (Exception e)
        {
            // Any failure here, such as a missing key, is only reported. Members read before the
            // failure keep their values and the rest stay at their defaults.
            MessageSink.Sink.DebugFail(this, e);
        }
    }

    /// <summary>
    /// Takes no lock itself; the First* properties call it while they already hold m_ThisLock.
    /// </summary>
    public bool HasSignal()
    {
        return m_Signals.List.Count > 0;
    }

    public bool ContainsData(Guid id)
    {
        lock (m_ThisLock)
        {
            return m_Signals.ContainsKey(id);
        }
    }

    public bool TryGetData(Guid id, out mxwData value)
    {
        lock (m_ThisLock)
        {
            return m_Signals.TryGetValue(id, out value);
        }
    }

    /// <summary>
    /// If the ID is already present, the stored entry is kept and the new object is ignored, but
    /// SignalsChanged is still raised.
    /// </summary>
    public void AddData(mxwData signal)
    {
        lock (m_ThisLock)
        {
            if (!m_Signals.ContainsKey(signal.ID))
            {
                m_Signals.Add(signal.ID, signal);
            }
        }
        OnSignalsChanged();
    }

    /// <summary>
    /// Removes by ID, so any object with the same ID as a stored signal removes that entry.
    /// </summary>
    public void RemoveData(mxwData signal)
    {
        lock (m_ThisLock)
        {
            m_Signals.Remove(signal.ID);
        }
        OnSignalsChanged();
    }

    /// <summary>
    /// Replaces the whole list with one signal, or empties it when signal is null. ValueIndex is
    /// set inside the same lock, so the new signal and its index change together.
    /// </summary>
    public void SetData(mxwData signal, int index)
    {
        lock (m_ThisLock)
        {
            m_Signals.Clear();
            if (signal != null)
            {
                m_Signals.Add(signal.ID, signal);
            }
            ValueIndex = index;
        }
        OnSignalsChanged();
    }

    public void SetData(mxwData signal)
    {
        SetData(signal, 0);
    }

    /// <summary>
    /// Clears the list and adds the signals in the given order; ValueIndex is left as it was.
    /// </summary>
    public void SetData(List<mxwData> signals)
    {
        lock (m_ThisLock)
        {
            m_Signals.Clear();

            foreach (mxwData d in signals)
            {
                m_Signals.Add(d.ID, d);
            }
        }
        OnSignalsChanged();
    }

    /// <summary>
    /// Built on first access to Verbs and reused after that.
    /// </summary>
    DesignerVerbCollection m_Verbs;

    [Browsable(false)]
    public override DesignerVerbCollection Verbs
    {
        get
        {
            if (m_Verbs == null)
            {
                m_Verbs = new DesignerVerbCollection();
                // The single verb calls OnSaveProps, which passes its sender and arguments on to
                // SaveProperties unchanged.
                DesignerVerb dv = new DesignerVerb(Plugins.Properties.Resources.IDS_SAVE_PROPS, new EventHandler(OnSaveProps));
                dv.Description = Plugins.Properties.Resources.IDS_SAVE_PROPS_HELP;
                m_Verbs.Add(dv);
            }

            return m_Verbs;
        }
    }

    public event EventHandler SaveProperties;

    void OnSaveProps(object sender, EventArgs args)
    {
        Helpers.SendEvent(SaveProperties, sender, args);
    }

    /// <summary>
    /// Subclasses can override this to react to list changes; calling base keeps SignalsChanged
    /// firing.
    /// </summary>
    protected virtual void OnSignalsChanged()
    {
        Helpers.SendEvent(SignalsChanged, this, EventArgs.Empty);
    }

    /// <summary>
    /// The clone gets the settings and the same OwningView, but not the signals or event handlers,
    /// so it starts with an empty list. Subclasses override Clone so that the new object is of
    /// their own type before CopyFrom runs.
    /// </summary>
    public virtual object Clone()
    {
        DataViewInfo diClone = new DataViewInfo();
        diClone.CopyFrom(this);
        return diClone;
    }

    /// <summary>
    /// DisplayTitle is assigned through its setter, so the target raises DisplayNameChanged when
    /// the title differs.
    /// </summary>
    protected virtual void CopyFrom(DataViewInfo other)
    {
        ValueIndex = other.ValueIndex;
        DisplayTitle = other.DisplayTitle;
        this.OwningView = other.OwningView;
    }


    /// <summary>
    /// Stores the owner's GUID and each signal's GUID as a string, under signal0, signal1 and so
    /// on, instead of the objects themselves.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("ValueIndex", ValueIndex);
        info.AddValue("DisplayName", DisplayTitle);
        info.AddValue("OwningView", OwningView.ID);

        info.AddValue("numSignals", Signals.List.Count);
        int i = 0;
        foreach (mxwData d in Signals.List)
        {
            info.AddValue("signal" + (i++), d.ID.ToString());
        }
    }

    /// <summary>
    /// The base keeps every property; overrides remove descriptors that do not apply under the
    /// current settings.
    /// </summary>
    public virtual void FilterProperties(PropertyDescriptorCollection props)
    {

    }

    /// <summary>
    /// Sets the same path prefix and returns true; the overrides shown just call this.
    /// </summary>
    public virtual bool GetHelpPath(out string path)
    {
        path = "DV_";
        return true;
    }

    /// <summary>
    /// Splits the mode's text form on ':', '=' and ','. Element 0 is taken as the type name and
    /// element 2 as the format string. The digit count is found by dropping leading characters
    /// until the rest parses as an integer: "EE4" fails, "E4" fails, then "4" gives 4. If nothing
    /// parses, 3 is used. multipleOf3 is set only for EngineeringMode with a format string starting
    /// "EE", which is the prefix CreateFormatMode uses for that flag.
    /// </summary>
    public static void ParseNumericFormatMode(NumericFormatMode mode, out string formatType, out decimal digits, out bool multipleOf3)
    {
        multipleOf3 = false;
        char[] splitter = new char[] { ':', '=', ',' };
        string[] split = mode.ToString().Split(splitter);
        formatType = split[0];

        if (formatType == "EngineeringMode")
        {
            if (split[2].StartsWith("EE"))
            {
                multipleOf3 = true;
            }
        }

        int tempDigits = 0;
        string numberString = split[2];
        bool suceeded = false;
        do
        {
            suceeded = int.TryParse(numberString, out tempDigits);
            numberString = numberString.Remove(0, 1);
        }
        while (!suceeded && numberString.Length != 0);

        if (suceeded)
        {
            digits = tempDigits;
        }
        else
        {
            digits = 3; //default
        }
    }

    /// <summary>
    /// Rebuilds a mode from the parts ParseNumericFormatMode returns. The simple, scientific,
    /// hexadecimal and binary modes take the digits truncated to an int. The generic and
    /// engineering modes take a prefix followed by the digits, so EngineeringMode with 4 digits and
    /// multipleOf3 becomes "EE4". Any other type name throws.
    /// </summary>
    public static NumericFormatMode CreateFormatMode(string formatMode, decimal digits, bool multipleOf3)
    {
        NumericFormatMode returnValue;
        switch (formatMode)
        {
            case "SimpleDoubleMode":
                returnValue = NumericFormatMode.CreateSimpleDoubleMode(Decimal.ToInt32(digits));
                break;
            case "ScientificMode":
                returnValue = NumericFormatMode.CreateScientificMode(Decimal.ToInt32(digits));
                break;
            case "GenericFormatMode":
                returnValue = NumericFormatMode.CreateGenericMode("g" + digits.ToString());
                break;
            case "EngineeringMode":
                if (multipleOf3)
                {
                    returnValue = NumericFormatMode.CreateEngineeringMode("EE" + digits.ToString());
                }
                else
                {
                    returnValue = NumericFormatMode.CreateEngineeringMode("s" + digits.ToString());
                }
                break;
            case "HexadecimalMode":
                returnValue = NumericFormatMode.CreateHexadecimalMode(Decimal.ToInt32(digits), true);
                break;
            case "BinaryMode":
                returnValue = NumericFormatMode.CreateBinaryMode(Decimal.ToInt32(digits));
                break;
            default:
                throw new Exception("Invalid numeric format mode");
        }
        return returnValue;
    }


}

/// <summary>
/// Holds the task whose hashtable the DataViewInfo deserializing constructor uses to resolve stored
/// signal GUIDs. Pass an instance as the additional context of the StreamingContext.
/// </summary>
public class DataViewStreamingContext
{
    private mxwTask m_Task;

    public DataViewStreamingContext(mxwTask task)
    {
        m_Task = task;
    }

    public mxwTask Task
    {
        get
        {
            return m_Task;
        }
    }
}
}

using System;
using System.Collections.Generic;
using System.Collections;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
  /// <summary>
  /// Maps each key to a list of values. Because it derives from SortedDictionary, enumeration is
  /// ordered by key rather than by insertion. As long as changes go through AddItem and RemoveItem,
  /// a key is present only while its list holds at least one value.
  /// </summary>
  public class DictionaryList<TKey, TValue> : SortedDictionary<TKey, List<TValue>>
  {
    /* Note: Once upon a time, we used to have a DictionaryList implementation whose IEnumerator (and
     * hence foreach) returned entries in the order in which they were inserted into the container. The reason 
     * this implementaton no longer derives from Dictionary (which has random order iteration), was that it was 
     * being used on the serializable ItemProperties class which must have a deterministic serialization order 
     * (ImportExport tests were failing just because the order in which we served Sampling Rate, Samples to Read, etc
     * was random!). 
     * 
     * So now, this now one no longer has semantics on the order of what order is returned
     * when doing foreach, it inherits from SortedDictionary hence a foreach statement will return elements
     * sorted by the key in the SortedDictionary. Hence this change in the ordering behavior of the foreach operator
     * in DictionaryList since this class now inherits from SortedDictionary instead of Dictionary, the only
     * place this class is used is in ItemProperties (hence the reordering caused by the use of SortedDictionary
     * instead of Dictionary should not be noticeable by our customers). The alternative would be to just add a 
     * Serialization order field in ItemProperty that would be serialized so that it was deterministic, but that
     * was side stepped just to simplify the implementation. */
    #region Public methods
    public void AddItem(TKey key, TValue value)
    {
      // Creates the list on first use of a key. Repeated values under one key accumulate, and
      // duplicates of the same value are kept.
      if (!ContainsKey(key))
        Add(key, new List<TValue>());
      this[key].Add(value);
    }

    /// <summary>
    /// Removes one occurrence of the value. An unknown key or value is ignored.
    /// </summary>
    public void RemoveItem(TKey key, TValue value)
    {
      if (ContainsKey(key))
      {
        this[key].Remove(value);
        // Drops the key once its list is empty, so ContainsKey stays false for keys without
        // values.
        if (this[key].Count == 0)
          Remove(key);
      }
    }

    /// <summary>
    /// Returns the stored list itself, so changes made through it show up in the dictionary. For a
    /// missing key the empty list returned is not stored, so adding to it has no effect.
    /// </summary>
    public List<TValue> GetList(TKey key)
    {
      if (ContainsKey(key))
        return this[key];
      else
        return new List<TValue>();
    }
    #endregion  
  }

  #region VarManager
  #region Public methods
  public class DotNetCSHelpers
  {
    /// <summary>
    /// Creates the server process if needed. With returnExisting set and the variable present, the
    /// existing variable is returned and deleteExisting is not applied. Otherwise the variable is
    /// optionally deleted and then created. If any step throws, the result is null, so callers must
    /// check for null.
    /// </summary>
    public static NetworkVariable.ServerVariableInfo CreateVariable(string processName,
                                                                    string variableName,
                                                                    bool returnExisting,
                                                                    bool deleteExisting)
    {
      NetworkVariable.ServerVariableInfo variableInfo = null;

      try
      {
        NetworkVariable.ServerProcessInfo processInfo;
        if (!NetworkVariable.ServerProcess.Exists(processName))
          processInfo = NetworkVariable.ServerProcess.Create(processName, true);
        else
          processInfo = new NetworkVariable.ServerProcessInfo(processName);

        if (returnExisting && processInfo.HasVariable(variableName))
          variableInfo = processInfo.GetVariable(variableName);
        else
        {
          if (deleteExisting)
            processInfo.DeleteVariable(variableName);
          variableInfo = processInfo.CreateVariable(variableName);
        }
      }
      catch (Exception ex)
      {
        String test=ex.Message;
      }

      return variableInfo;
    }

     
    /// <summary>
    /// Removes the variable, then removes the process as well once it has no variables left. Does
    /// nothing when the process does not exist. Exceptions are not passed to the caller.
    /// </summary>
    public static void DeleteVariable(string processName, string variableName)
    {     
      try
      {
        if (NetworkVariable.ServerProcess.Exists(processName))
        {
          NetworkVariable.ServerProcessInfo processInfo = new NetworkVariable.ServerProcessInfo(processName);
          processInfo.DeleteVariable(variableName);
          if (processInfo.GetVariables().Length == 0)
            processInfo.Delete();
        }
      }
      catch (Exception ex)
      {
        String test = ex.Message;
      }
    }

    public static void DeleteProcess(string processName)
    {
      try
      {
        NetworkVariable.ServerProcess.Delete(processName);
      }
      catch (Exception ex)
      {
        String test = ex.Message;
      }
    }

    /// <summary>
    /// Each call opens its own connection and writes one value before disconnecting. Failures go to
    /// MessageSink instead of being thrown.
    /// </summary>
    public static void WriteToSharedVar(string path, object value)
    {
      try
      {
        var variable = new NetworkVariable.NetworkVariableBufferedWriter<object>(path);
        variable.Connect();
        variable.WriteValue(value);
        variable.Disconnect();
      }
        catch (Exception ex)
        {
            MessageSink.Sink.DebugFail(null, ex);
      }
    }

    #endregion Public methods    

    #region Marshalling utility methods

    public static Guid GetLVTypeGuid(object o)
    {
      Guid type = GetLVTypeGuid(o.GetType());
      if (type == Guid.Empty)
      {
        try
        {
          Convert.ToDouble(o);
          type = Helpers.g_LVDoubleType;
        }
        catch (Exception)
        {
        }
      }
      return type;
    }

    /// <summary>
    /// Matches exact types only. Derived types and unlisted numeric types return Guid.Empty.
    /// </summary>
    public static Guid GetLVTypeGuid(Type t)
    {
      if (t == typeof(double))
        return Helpers.g_LVDoubleType;
      else if (t == typeof(bool))
        return Helpers.g_LVBooleanType;
      else if (t == typeof(string))
        return Helpers.g_LVStringType;
      else if (t == typeof(double[]))
        return Helpers.g_LVDoubleArrayType;
      else if (t == typeof(AnalogWaveform<double>))
        return Helpers.g_LVWaveformType;
      else if (t == typeof(AnalogWaveform<double>[]))
        return Helpers.g_LVWaveformArrayType;
      else if (t == typeof(UInt16))
        return Helpers.g_LVU32Type;
      else if (t == typeof(UInt32))
        return Helpers.g_LVU32Type;
      else if (t == typeof(PrecisionDateTime))
        return Helpers.g_LVTimestampType;
      else if (t == typeof(PrecisionDateTime[]))
        return Helpers.g_LVTimestampArrayType;
      return Guid.Empty;
    }

    /// <summary>
    /// Parsing uses the current culture, and malformed text throws. Types other than double and
    /// bool get the string back unchanged.
    /// </summary>
    public static object GetStringAsType(Type t, string value)
    {
      if (t.Equals(typeof(double)))
      {
        return Double.Parse(value);
      }
      else if (t.Equals(typeof(bool)))
      {
        return bool.Parse(value);
      }
      return value;
    }
    #endregion Marshalling utility methods

    #region Misc
    public static System.Windows.Forms.Control.ControlCollection RecurseGetControls(System.Windows.Forms.Control ctrl)
    {
        return null;
    }

    /// <summary>
    /// The culture is read only after Helpers.Initialize(langID) has run. It is then applied to
    /// both the resource lookup and the calling thread's UI culture.
    /// </summary>
    public static void Initialize(ulong langID)
    {
      Helpers.Initialize(langID);
      // initialize resources
      Properties.Resources.Culture = Helpers.GetCulture();
      System.Threading.Thread.CurrentThread.CurrentUICulture = Helpers.GetCulture();

      // initialize the error/debugging system
      MessageSink mySink = MessageSink.Sink;
    }

    /// <summary>
    /// Resources and UI text follow the thread's current culture, so number formats and language
    /// agree.
    /// </summary>
    public static void Initialize()
    {
      Properties.Resources.Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

      // Reading Sink only makes sure the message sink exists before it is first used.
      MessageSink mySink = MessageSink.Sink;
    }

    /// <summary>
    /// Icons are keyed by the handle's text, so the same handle is added only once. A zero handle
    /// returns -1 and nothing is added.
    /// </summary>
    public static int AddIcon(System.Windows.Forms.ImageList list, IntPtr h)
    {
      int imageIndex = -1;
      if (h != IntPtr.Zero)
      {
        imageIndex = list.Images.IndexOfKey(h.ToString());
        if (imageIndex < 0)
        {
          System.Drawing.Icon i = System.Drawing.Icon.FromHandle(h);
          list.Images.Add(h.ToString(), i);
        }
        // Looks the key up again so the index of a newly added icon is returned as well.
        imageIndex = list.Images.IndexOfKey(h.ToString());
      }

      return imageIndex;
    }

    public static void Uninitialize()
    {
      SharedVarManager.Uninitialize();
    }
    #endregion
  }

  #endregion VarManager
}

using System;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class mxwItem
  {
    /// <summary>
	  /// Gets or sets the long item
	  /// </summary> 
    public long Unknown
    {
      get
      {
        return m_Unknown;
      }
      set
      {
        m_Unknown = value;
      }
    }
    private long m_Unknown = 0;

    /// <summary>
	  /// Gets or sets the String item
	  /// </summary> 
    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }
    private string m_Name = null;

    public static mxwItem EmptyItem
    {
      get
      {
        return m_EmptyItem;
      }
    }
    /// <summary>
    /// A single shared instance with Unknown 0 and Name null. Its setters are public, so changing
    /// it affects every user of EmptyItem.
    /// </summary>
    private static mxwItem m_EmptyItem = new mxwItem();
  }
}

/*
 * Keeps one OwningView per GUID in a static registry: GetView returns the registered object or
 * creates and registers a new one, and RemoveView drops it. A name change raises
 * DataViewNameChanged, so every data view sharing the owner can follow its title.
 */
using System;
using System.Collections.Generic;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
public class OwningView
{
    private Guid m_ID;
    private string m_Name;

    /// <summary>
    /// An entry stays until RemoveView is called; a later GetView with the same GUID then creates a
    /// new object with no name.
    /// </summary>
    private static Dictionary<Guid, OwningView> s_ViewList = new Dictionary<Guid, OwningView>();

    public static OwningView GetView(Guid id)
    {
        OwningView owningView = null;
        if (!s_ViewList.TryGetValue(id, out owningView))
        {
            owningView = new OwningView(id);
            s_ViewList.Add(id,owningView);
        }
        return owningView;
    }

    public static void RemoveView(Guid id)
    {
        s_ViewList.Remove(id);
    }

    private OwningView(Guid id)
    {
        m_ID = id;
    }

    public Guid ID
    {
        get
        {
            return m_ID;
        }
    }

    public string Name
    {
        get
        {
            return m_Name;
        }
        set
        {
            // Setting an equal name raises no event.
            if (m_Name != value)
            {
                m_Name = value;
                Helpers.SendEvent(DataViewNameChanged, this);
            }
        }
    }

    public event EventHandler DataViewNameChanged;
}
}

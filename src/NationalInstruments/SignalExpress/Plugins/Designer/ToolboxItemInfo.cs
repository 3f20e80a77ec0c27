using System;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Holds a toolbox item together with its name and type
    /// </summary>
    public class ToolboxItemInfo
    {
        /// <summary>
        /// Name and Type are not set by the constructor. They stay null until assigned.
        /// </summary>
        private string m_Name;
        private Type m_Type;
        private ToolboxItem m_Item;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxItemInfo"/> class.
        /// </summary>
        /// <param name="toolboxItem">The toolbox item.</param>
        public ToolboxItemInfo(ToolboxItem toolboxItem)
        {
            // Only the item is taken here. The caller fills in Name and Type separately.
            m_Item = toolboxItem;
        }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>The item.</value>
        public ToolboxItem Item
        {
            get
            {
                return m_Item;
            }
            set
            {
                m_Item = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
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

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }
    }
}

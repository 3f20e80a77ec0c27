using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Shared
{
    /// <summary>
    /// One named property of a PropertyBag: its type, category, description, editor and converter
    /// for the property grid, its value, and the column flags the tables read.
    /// </summary>
    public class PropertySpec
    {
        private string m_Name;
        private string m_TypeName;
        private string m_Category;
        private string m_Description;
        private object m_DefaultValue;
        private string m_EditorTypeName;
        private string m_ConverterTypeName;
        private object m_Value;
        private object m_Min;
        private object m_Max;

        public PropertySpec(string name, string type)
            : this(name, type, null, null, null)
        {
        }

        public PropertySpec(string name, Type type, string category, string description)
            : this(name, type.AssemblyQualifiedName, category, description, null)
        {
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue)
        {
        }

        public PropertySpec(string name, string type, string category, string description, object defaultValue)
        {
            m_Name = name;
            m_TypeName = type;
            m_Category = category;
            m_Description = description;
            m_DefaultValue = defaultValue;
            m_Value = defaultValue;
            Weight = -1;
            DefaultVisible = true;
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue,
            Type editor, string typeConverter)
            : this(name, type, category, description, defaultValue)
        {
            m_EditorTypeName = editor == null ? null : editor.AssemblyQualifiedName;
            m_ConverterTypeName = typeConverter;
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue,
            string editor, Type typeConverter)
            : this(name, type, category, description, defaultValue)
        {
            m_EditorTypeName = editor;
            m_ConverterTypeName = typeConverter == null ? null : typeConverter.AssemblyQualifiedName;
        }

        public string Name { get { return m_Name; } }
        public string Category { get { return m_Category; } }
        public string Description { get { return m_Description; } }
        public object DefaultValue { get { return m_DefaultValue; } }

        public Type Type
        {
            get { return Type.GetType(m_TypeName, false) ?? typeof(object); }
        }

        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public Attribute[] Attributes { get; set; }

        internal bool IsReadOnly
        {
            get { return Attributes != null && Array.IndexOf(Attributes, ReadOnlyAttribute.Yes) >= 0; }
        }

        /// <summary>
        /// The choices StringEnumConverter offers.
        /// </summary>
        public string[] StringVals { get; set; }

        /// <summary>
        /// A column that is shown unless the user hides it.
        /// </summary>
        public bool DefaultVisible { get; set; }

        /// <summary>
        /// A column that is always shown.
        /// </summary>
        public bool RequiredCol { get; set; }

        /// <summary>
        /// A column the table can group rows by.
        /// </summary>
        public bool SortableCol { get; set; }

        /// <summary>
        /// Columns and grid rows are ordered by weight, lowest first; -1 by default.
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// A spec added to a parent bag only so that its row has a cell in every column its
        /// children use. It holds no value of the bag's own.
        /// </summary>
        public bool FakeProperty { get; set; }

        /// <summary>
        /// The channel view a bag belongs to, read from its root property.
        /// </summary>
        public string OwningViewName { get; set; }

        /// <summary>
        /// Values outside min and max are refused when set through the property grid.
        /// </summary>
        public void SetMinMax(object min, object max)
        {
            m_Min = min;
            m_Max = max;
        }

        internal void CheckRange(object value)
        {
            if (m_Min == null || value == null)
                return;
            double v = Convert.ToDouble(value);
            if (v < Convert.ToDouble(m_Min) || v > Convert.ToDouble(m_Max))
                throw new ArgumentOutOfRangeException(m_Name, value, m_Name + " must be between " + m_Min + " and " + m_Max + ".");
        }

        /// <summary>
        /// The column flags of the spec, one per line.
        /// </summary>
        public string SchemaString
        {
            get
            {
                return "Name: " + m_Name + "\nDefaultVisible: " + DefaultVisible + "\nRequiredCol: " + RequiredCol
                    + "\nSortableCol: " + SortableCol + "\nWeight: " + Weight;
            }
        }

        /// <summary>
        /// A spec with the same description and flags and no value.
        /// </summary>
        internal PropertySpec CloneSchema()
        {
            PropertySpec spec = (PropertySpec)MemberwiseClone();
            spec.m_Value = null;
            spec.FakeProperty = false;
            return spec;
        }

        internal Attribute[] GetDescriptorAttributes()
        {
            List<Attribute> attrs = new List<Attribute>();
            if (m_Category != null)
                attrs.Add(new CategoryAttribute(m_Category));
            if (m_Description != null)
                attrs.Add(new DescriptionAttribute(m_Description));
            if (!string.IsNullOrEmpty(m_EditorTypeName))
                attrs.Add(new EditorAttribute(m_EditorTypeName, typeof(UITypeEditor).AssemblyQualifiedName));
            if (!string.IsNullOrEmpty(m_ConverterTypeName))
                attrs.Add(new TypeConverterAttribute(m_ConverterTypeName));
            if (Attributes != null)
                attrs.AddRange(Attributes);
            return attrs.ToArray();
        }
    }

    public class PropertySpecCollection : List<PropertySpec>
    {
        /// <summary>
        /// The spec of that name, or null.
        /// </summary>
        public PropertySpec Find(string name)
        {
            return base.Find(delegate(PropertySpec spec) { return spec.Name == name; });
        }
    }

    public class PropertySpecEventArgs : EventArgs
    {
        private PropertySpec m_Property;
        private object m_Value;

        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            m_Property = property;
            m_Value = value;
        }

        public PropertySpec Property { get { return m_Property; } }
        public object Value { get { return m_Value; } }
    }

    /// <summary>
    /// A set of PropertySpecs shown in a property grid as the properties of one object, with a tree
    /// of child bags for the tables. Every value set through the bag raises SetValue.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor, IComparable
    {
        public enum PropertyBagCreateType
        {
            Columns,
        }

        private PropertySpecCollection m_Properties = new PropertySpecCollection();
        private List<PropertyBag> m_Children = new List<PropertyBag>();

        public event PropertySpecEventHandler SetValue;

        public string BagName { get; set; }
        public DotNetObserver Observer { get; set; }
        public long IOwningPtr { get; set; }
        public IntPtr IconHandle { get; set; }

        public PropertySpecCollection Properties
        {
            get { return m_Properties; }
        }

        public List<PropertyBag> Children
        {
            get { return m_Children; }
        }

        public object this[string name]
        {
            get
            {
                PropertySpec spec = m_Properties.Find(name);
                return spec == null ? null : spec.Value;
            }
            set
            {
                PropertySpec spec = m_Properties.Find(name);
                if (spec == null)
                    throw new ArgumentException("No property named " + name, "name");
                spec.Value = value;
                if (SetValue != null)
                    SetValue(this, new PropertySpecEventArgs(spec, value));
            }
        }

        /// <summary>
        /// The spec of lowest weight, first added among equals: the one that names the row.
        /// </summary>
        public PropertySpec GetRootProperty()
        {
            PropertySpec root = null;
            foreach (PropertySpec spec in m_Properties)
            {
                if (root == null || spec.Weight < root.Weight)
                    root = spec;
            }
            return root;
        }

        public void AddChild(PropertyBag child)
        {
            m_Children.Add(child);
        }

        public void AddChildren(List<PropertyBag> children)
        {
            m_Children.AddRange(children);
        }

        public void ClearChildren()
        {
            m_Children.Clear();
        }

        /// <summary>
        /// All descendants, parents before their children, and the bag itself first when
        /// includeSelf is set.
        /// </summary>
        public List<PropertyBag> RecurseGetChildren(bool includeSelf)
        {
            List<PropertyBag> list = new List<PropertyBag>();
            if (includeSelf)
                list.Add(this);
            foreach (PropertyBag child in m_Children)
                list.AddRange(child.RecurseGetChildren(true));
            return list;
        }

        /// <summary>
        /// The descendants that have no children.
        /// </summary>
        public List<PropertyBag> RecurseGetLeaves()
        {
            return RecurseGetChildren(false).FindAll(delegate(PropertyBag bag) { return bag.Children.Count == 0; });
        }

        /// <summary>
        /// A new bag holding one spec, without value, for every property name found in the bags.
        /// The first bag's spec of a name gives its description; with orFlags the column flags of
        /// a name are or-ed over all bags, so a column sortable in any bag is sortable.
        /// </summary>
        public static PropertyBag CreateInternalPropertyBagSchema(List<PropertyBag> bags, PropertyBagCreateType type, bool orFlags)
        {
            PropertyBag schema = new PropertyBag();
            foreach (PropertyBag bag in bags)
            {
                foreach (PropertySpec spec in bag.Properties)
                {
                    PropertySpec existing = schema.Properties.Find(spec.Name);
                    if (existing == null)
                    {
                        schema.Properties.Add(spec.CloneSchema());
                    }
                    else if (orFlags)
                    {
                        existing.SortableCol |= spec.SortableCol;
                        existing.DefaultVisible |= spec.DefaultVisible;
                        existing.RequiredCol |= spec.RequiredCol;
                    }
                }
            }
            return schema;
        }

        /// <summary>
        /// Adds each bag of add to existing. A bag whose root value equals that of a bag already in
        /// existing is merged into it: its children are added to that bag. Other bags are appended.
        /// </summary>
        public static void MergeLists(List<PropertyBag> existing, List<PropertyBag> add)
        {
            foreach (PropertyBag bag in add)
            {
                PropertyBag match = existing.Find(delegate(PropertyBag b) { return RootValue(b) == RootValue(bag); });
                if (match != null)
                    match.AddChildren(bag.Children);
                else
                    existing.Add(bag);
            }
        }

        private static string RootValue(PropertyBag bag)
        {
            PropertySpec root = bag.GetRootProperty();
            return (root == null || root.Value == null) ? null : root.Value.ToString();
        }

        /// <summary>
        /// Orders bags by their root value, numbers in it by value ("ai2" before "ai10").
        /// </summary>
        public int CompareTo(object obj)
        {
            PropertyBag other = obj as PropertyBag;
            if (other == null)
                return 1;
            return StringLogicalComparer.Compare(RootValue(this), RootValue(other));
        }

        #region ICustomTypeDescriptor

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (PropertySpec spec in m_Properties)
            {
                if (!spec.FakeProperty)
                    props.Add(new PropertySpecDescriptor(spec, this, spec.GetDescriptorAttributes()));
            }
            return new PropertyDescriptorCollection(props.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[0]);
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return BagName; }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion

        /// <summary>
        /// Reads and writes one spec's value through its bag, so a grid edit raises SetValue.
        /// </summary>
        public class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertySpec m_Spec;
            private PropertyBag m_Bag;

            public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attrs)
                : base(spec.Name, attrs)
            {
                m_Spec = spec;
                m_Bag = bag;
            }

            public PropertySpec GetPropertySpec()
            {
                return m_Spec;
            }

            public override Type ComponentType { get { return typeof(PropertyBag); } }

            public override bool IsReadOnly
            {
                get { return m_Spec.IsReadOnly; }
            }

            public override Type PropertyType { get { return m_Spec.Type; } }

            public override bool CanResetValue(object component)
            {
                return m_Spec.DefaultValue != null && !m_Spec.DefaultValue.Equals(GetValue(component));
            }

            public override object GetValue(object component)
            {
                return m_Bag[m_Spec.Name];
            }

            public override void ResetValue(object component)
            {
                SetValue(component, m_Spec.DefaultValue);
            }

            public override void SetValue(object component, object value)
            {
                m_Spec.CheckRange(value);
                // Every grid edit opens the observer's grid change block once; the grid closes it
                // when the edit is done.
                if (m_Bag.Observer != null)
                    m_Bag.Observer.SendBeginChangesEventForPropertyGrid();
                m_Bag[m_Spec.Name] = value;
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}

/*
 * Saves a design surface's operator interface as XML, reads it back, writes it out as C# source,
 * and serializes components for undo. PerformLoad either creates an empty root or rebuilds the
 * saved controls through Load, and PerformFlush and GetState write the design through Save.
 * GetMembers and KindOf decide which properties belong to a design, and that one list drives the
 * XML writer (WriteObject, WriteMember), the code emitter (EmitObject, ToExpression) and, by
 * property name, the reader ReadObject. The nested SerializationService writes the same Component
 * elements into its stores, so ReadObject also restores them.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.CSharp;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Loads a design surface with an operator interface: a root mxwUserControl and the controls on
    /// it. The design is saved as XML: a Component element per control, the root first, holding the
    /// control's serializable properties as text, and the content of its collections and content
    /// properties as nested elements. GetCode gives the same design as C# code.
    /// </summary>
    public class CodeDomHostLoader : BasicDesignerLoader
    {
        /// <summary>
        /// The saved design as XML bytes, or null for a new design; PerformFlush replaces it with
        /// the current design.
        /// </summary>
        private byte[] m_State;

        /// <summary>
        /// A loader of the saved design, or of a new empty one when state is null.
        /// </summary>
        public CodeDomHostLoader(byte[] state)
        {
            m_State = state;
        }

        private IDesignerHost Host
        {
            get { return (IDesignerHost)LoaderHost; }
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            // With no saved state, the design is a lone root created without a name argument.
            if (m_State == null)
            {
                LoaderHost.CreateComponent(typeof(mxwUserControl));
                return;
            }
            // Each control is created through the loader host under its saved name, so it joins
            // the design container; Load puts every control after the first onto the first.
            Load(m_State, delegate(Type type, string name) { return LoaderHost.CreateComponent(type, name); });
        }

        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            // The root is cast with as, so a root that is not a Control reaches Save as null.
            m_State = Save(Host.RootComponent as Control);
        }

        /// <summary>
        /// The design as it stands now.
        /// </summary>
        internal byte[] GetState()
        {
            // Unlike PerformFlush, this leaves m_State as it was.
            return Save(Host.RootComponent as Control);
        }

        /// <summary>
        /// The design as a C# class deriving from mxwUserControl, whose InitializeComponent builds
        /// the controls.
        /// </summary>
        public string GetCode()
        {
            Control root = (Control)Host.RootComponent;
            // Spaces are removed because a root name may hold them and a C# class name cannot, so
            // "My Panel" gives class MyPanel.
            CodeTypeDeclaration type = new CodeTypeDeclaration(root.Name.Replace(" ", ""));
            type.IsPartial = true;
            type.BaseTypes.Add(new CodeTypeReference(typeof(mxwUserControl)));
            CodeMemberMethod init = new CodeMemberMethod();
            init.Name = "InitializeComponent";
            CodeThisReferenceExpression self = new CodeThisReferenceExpression();

            // The first pass declares a field for each child and creates it at the top of
            // InitializeComponent, so every child exists before any property is set in the second
            // pass.
            foreach (Control child in Children(root))
            {
                // NameOf is used so a control whose Name is empty gets the field name its site
                // holds.
                CodeFieldReferenceExpression field = new CodeFieldReferenceExpression(self, NameOf(child));
                type.Members.Add(new CodeMemberField(child.GetType(), NameOf(child)));
                init.Statements.Add(new CodeAssignStatement(field, new CodeObjectCreateExpression(child.GetType())));
            }
            foreach (Control child in Children(root))
            {
                CodeFieldReferenceExpression field = new CodeFieldReferenceExpression(self, NameOf(child));
                init.Statements.Add(new CodeCommentStatement(NameOf(child)));
                EmitObject(field, child, init.Statements);
                // Each child is added to this.Controls only after its properties are set.
                init.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(self, "Controls"), "Add", field));
            }
            init.Statements.Add(new CodeCommentStatement(root.Name));
            // The root's own properties are set last, on this.
            EmitObject(self, root, init.Statements);
            type.Members.Add(init);

            StringWriter writer = new StringWriter();
            CodeGeneratorOptions options = new CodeGeneratorOptions();
            // Brace style "C" puts each brace on its own line.
            options.BracingStyle = "C";
            // Only the type is generated, with no namespace or using directives.
            new CSharpCodeProvider().GenerateCodeFromType(type, writer, options);
            return writer.ToString();
        }

        #region The design's members

        /// <summary>
        /// Value members are kept as converter text, Content members through their value's own
        /// members, and Collection members item by item through IList.
        /// </summary>
        private enum MemberKind
        {
            Value,
            Content,
            Collection,
        }

        /// <summary>
        /// The control's name, which some platforms keep only in its site.
        /// </summary>
        private static string NameOf(Control control)
        {
            // A control with Name "" sited as "knob1" gives "knob1"; a non-empty Name wins over
            // the site name.
            return control.Name.Length == 0 && control.Site != null ? control.Site.Name : control.Name;
        }

        private static IEnumerable<Control> Children(Control root)
        {
            // Only direct children that implement ImxwDesignerControl count; any other child
            // control is neither saved nor emitted.
            foreach (Control child in root.Controls)
            {
                if (child is ImxwDesignerControl)
                    yield return child;
            }
        }

        /// <summary>
        /// The properties of obj that make up the design: values that convert to and from text,
        /// and the content of content properties. Child controls are handled on their own.
        /// </summary>
        private static List<KeyValuePair<PropertyDescriptor, MemberKind>> GetMembers(object obj)
        {
            List<KeyValuePair<PropertyDescriptor, MemberKind>> members = new List<KeyValuePair<PropertyDescriptor, MemberKind>>();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(obj))
            {
                // A property whose getter or converter throws is dropped from the list without a
                // report.
                try
                {
                    // Controls is skipped because child controls are written as their own
                    // Component elements.
                    if (pd.SerializationVisibility == DesignerSerializationVisibility.Hidden || pd.Name == "Controls")
                        continue;
                    // A content property is kept whatever its read-only state, as long as its
                    // value is not null, since its value is filled in place rather than set.
                    if (pd.SerializationVisibility == DesignerSerializationVisibility.Content)
                    {
                        object value = pd.GetValue(obj);
                        if (value != null)
                            members.Add(new KeyValuePair<PropertyDescriptor, MemberKind>(pd, KindOf(pd, value)));
                    }
                    else if (!pd.IsReadOnly && pd.ShouldSerializeValue(obj)
                        && pd.Converter.CanConvertTo(typeof(string)) && pd.Converter.CanConvertFrom(typeof(string)))
                    {
                        // A plain value is kept only when it is writable, differs from its default
                        // by ShouldSerializeValue, and converts to and from string, which is what
                        // ReadObject needs to set it back.
                        members.Add(new KeyValuePair<PropertyDescriptor, MemberKind>(pd, MemberKind.Value));
                    }
                }
                catch (Exception)
                {
                    // A property that cannot be read is not part of the design.
                }
            }
            // The order of the list follows TypeDescriptor.GetProperties, so it is the order of
            // elements in the XML and of statements in the code.
            return members;
        }

        /// <summary>
        /// How a member's value is kept: content properties by their own members, lists item by
        /// item, all others as text.
        /// </summary>
        private static MemberKind KindOf(PropertyDescriptor pd, object value)
        {
            // Only a content property can become a Content or Collection member; all others are
            // text.
            if (pd.SerializationVisibility != DesignerSerializationVisibility.Content)
                return MemberKind.Value;
            // A content property holding a List, for example, is kept as a Collection; a content
            // property holding any other object is kept by recursion into that object.
            return value is IList ? MemberKind.Collection : MemberKind.Content;
        }

        #endregion

        #region XML form

        internal static byte[] Save(Control root)
        {
            // ToArray is called after the writer is disposed, so the closing Design tag has been
            // flushed into the stream.
            MemoryStream stream = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                // The root's Component comes first, and Load relies on that order to tell the root
                // from the others.
                writer.WriteStartElement("Design");
                WriteComponent(writer, root);
                foreach (Control child in Children(root))
                    WriteComponent(writer, child);
                writer.WriteEndElement();
            }
            return stream.ToArray();
        }

        private static void WriteComponent(XmlWriter writer, Control control)
        {
            writer.WriteStartElement("Component");
            // The assembly-qualified name lets Type.GetType find the type again when the design is
            // loaded.
            writer.WriteAttributeString("Type", control.GetType().AssemblyQualifiedName);
            writer.WriteAttributeString("Name", NameOf(control));
            WriteObject(writer, control);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the members are written; the caller opens and closes the surrounding element.
        /// </summary>
        internal static void WriteObject(XmlWriter writer, object obj)
        {
            foreach (KeyValuePair<PropertyDescriptor, MemberKind> member in GetMembers(obj))
                WriteMember(writer, obj, member.Key, member.Value);
        }

        private static void WriteMember(XmlWriter writer, object obj, PropertyDescriptor pd, MemberKind kind)
        {
            object value = pd.GetValue(obj);
            if (kind == MemberKind.Value)
            {
                writer.WriteStartElement("Property");
                writer.WriteAttributeString("Name", pd.Name);
                // Invariant text keeps the saved values independent of the current culture.
                writer.WriteString(pd.Converter.ConvertToInvariantString(value));
                writer.WriteEndElement();
            }
            else if (kind == MemberKind.Content)
            {
                writer.WriteStartElement("Content");
                writer.WriteAttributeString("Name", pd.Name);
                // A Content element nests the value's own members, which can hold further Content
                // and Collection elements.
                WriteObject(writer, value);
                writer.WriteEndElement();
            }
            else
            {
                writer.WriteStartElement("Collection");
                writer.WriteAttributeString("Name", pd.Name);
                // Each item gets its own Type attribute, so one list can hold items of different
                // types.
                foreach (object item in (IList)value)
                {
                    writer.WriteStartElement("Item");
                    writer.WriteAttributeString("Type", item.GetType().AssemblyQualifiedName);
                    WriteObject(writer, item);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Creates the saved controls with create, the first as the root and the others on it, and
        /// gives them their saved properties. Returns the root.
        /// </summary>
        internal static Control Load(byte[] state, Func<Type, string, IComponent> create)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(state));
            Control root = null;
            // Only Component elements directly under the document element are read.
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("Component"))
            {
                // Type.GetType is told to throw, so a type that cannot be resolved ends the whole
                // load with an exception.
                Control control = (Control)create(Type.GetType(element.GetAttribute("Type"), true), element.GetAttribute("Name"));
                // The first Component becomes the root; each later one is added to the root's
                // Controls before its properties are read.
                if (root == null)
                    root = control;
                else
                    root.Controls.Add(control);
                ReadObject(element, control);
            }
            // A document without Component elements gives null.
            return root;
        }

        internal static void ReadObject(XmlElement element, object obj)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                // Elements whose name is not a property of obj are skipped.
                PropertyDescriptor pd = props[child.GetAttribute("Name")];
                if (pd == null)
                    continue;
                try
                {
                    if (child.Name == "Property")
                    {
                        // The invariant text is turned back into a value by the same converter
                        // that wrote it.
                        pd.SetValue(obj, pd.Converter.ConvertFromInvariantString(child.InnerText));
                    }
                    else if (child.Name == "Content")
                    {
                        // Content is read into the object the property already holds; no new
                        // object is created for it.
                        ReadObject(child, pd.GetValue(obj));
                    }
                    else if (child.Name == "Collection")
                    {
                        // The list is cleared first, so the loaded items replace what it held;
                        // each item needs a parameterless constructor for
                        // Activator.CreateInstance.
                        IList list = (IList)pd.GetValue(obj);
                        list.Clear();
                        foreach (XmlElement itemElement in child.SelectNodes("Item"))
                        {
                            object item = Activator.CreateInstance(Type.GetType(itemElement.GetAttribute("Type"), true));
                            ReadObject(itemElement, item);
                            list.Add(item);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A member that fails is reported through the message sink and the remaining
                    // members are still read.
                    Shared.MessageSink.Sink.DebugFail(obj, e);
                }
            }
        }

        #endregion

        #region Serialization service

        /// <summary>
        /// Serializes components, or single members of them, in the loader's XML form, so the undo
        /// engine can record a change and put the component back as it was.
        /// </summary>
        internal class SerializationService : ComponentSerializationService
        {
            /// <summary>
            /// A store is an XML document under a Store element, with one Component entry appended
            /// for each serialized object or member.
            /// </summary>
            private class Store : SerializationStore
            {
                public readonly XmlDocument Document = new XmlDocument();

                public Store()
                {
                    Document.AppendChild(Document.CreateElement("Store"));
                }

                public override ICollection Errors
                {
                    // The store reports no errors; a failure instead surfaces as an exception from
                    // the call that caused it.
                    get { return new object[0]; }
                }

                public override void Close()
                {
                }

                /// <summary>
                /// LoadStore reads back exactly what this writes.
                /// </summary>
                public override void Save(Stream stream)
                {
                    Document.Save(stream);
                }
            }

            public override SerializationStore CreateStore()
            {
                return new Store();
            }

            public override SerializationStore LoadStore(Stream stream)
            {
                Store store = new Store();
                store.Document.Load(stream);
                return store;
            }

            public override void Serialize(SerializationStore store, object value)
            {
                // Absolute and plain serialization are treated alike: the whole object goes in.
                Add(store, value, null);
            }

            public override void SerializeAbsolute(SerializationStore store, object value)
            {
                Add(store, value, null);
            }

            public override void SerializeMember(SerializationStore store, object owningObject, MemberDescriptor member)
            {
                // A member that is not a PropertyDescriptor arrives as null, and then the whole
                // object is written.
                Add(store, owningObject, member as PropertyDescriptor);
            }

            public override void SerializeMemberAbsolute(SerializationStore store, object owningObject, MemberDescriptor member)
            {
                Add(store, owningObject, member as PropertyDescriptor);
            }

            /// <summary>
            /// An entry per object: its type, name and parent, and its members, or the one member.
            /// </summary>
            private static void Add(SerializationStore store, object value, PropertyDescriptor member)
            {
                XmlDocument doc = ((Store)store).Document;
                // Each entry is written as its own text and parsed, then imported, because a node
                // must be imported before it can join another XmlDocument.
                StringBuilder text = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                using (XmlWriter writer = XmlWriter.Create(text, settings))
                {
                    writer.WriteStartElement("Component");
                    writer.WriteAttributeString("Type", value.GetType().AssemblyQualifiedName);
                    IComponent component = value as IComponent;
                    // The Name is written only for a sited component; Deserialize uses it to find
                    // that component again.
                    if (component != null && component.Site != null)
                        writer.WriteAttributeString("Name", component.Site.Name);
                    Control control = value as Control;
                    // A control records its parent's site name so Deserialize can put it back into
                    // that parent.
                    if (control != null && control.Parent != null && control.Parent.Site != null)
                        writer.WriteAttributeString("Parent", control.Parent.Site.Name);
                    if (member == null)
                    {
                        WriteObject(writer, value);
                    }
                    else
                    {
                        // A single member is written in the same element form, so ReadObject
                        // restores just that one property.
                        WriteMember(writer, value, member, KindOf(member, member.GetValue(value)));
                    }
                    writer.WriteEndElement();
                }
                XmlDocument entry = new XmlDocument();
                entry.LoadXml(text.ToString());
                // The import is deep, so the entry's nested members come along.
                doc.DocumentElement.AppendChild(doc.ImportNode(entry.DocumentElement, true));
            }

            public override ICollection Deserialize(SerializationStore store)
            {
                // Without a container no entry can match an existing component, so every entry
                // creates a new object.
                return Deserialize(store, null);
            }

            public override ICollection Deserialize(SerializationStore store, IContainer container)
            {
                List<object> objects = new List<object>();
                foreach (XmlElement entry in ((Store)store).Document.DocumentElement.SelectNodes("Component"))
                {
                    string name = entry.GetAttribute("Name");
                    // An entry named "knob1" whose container already holds knob1 is read onto that
                    // same object, so undo changes the control on the surface rather than a copy.
                    object obj = container != null && name.Length > 0 ? container.Components[name] : null;
                    if (obj == null)
                    {
                        Type type = Type.GetType(entry.GetAttribute("Type"), true);
                        IDesignerHost host = container as IDesignerHost;
                        // A designer host creates and sites components itself; otherwise the
                        // object is created directly and, if it is a component, added to the
                        // container under the entry's name.
                        if (host != null && typeof(IComponent).IsAssignableFrom(type))
                        {
                            obj = host.CreateComponent(type, name);
                        }
                        else
                        {
                            obj = Activator.CreateInstance(type);
                            if (container != null && obj is IComponent)
                                container.Add((IComponent)obj, name);
                        }
                    }
                    // A control goes back into the parent it had, also where it is recreated
                    // before it is given that parent again.
                    Control parent = container != null && entry.HasAttribute("Parent") ? container.Components[entry.GetAttribute("Parent")] as Control : null;
                    // A control is moved only when it is not already in the recorded parent.
                    if (parent != null && ((Control)obj).Parent != parent)
                        parent.Controls.Add((Control)obj);
                    // The entry's members are read with the same reader Load uses.
                    ReadObject(entry, obj);
                    // An object named by several entries, as after several member changes, is
                    // returned once.
                    if (!objects.Contains(obj))
                        objects.Add(obj);
                }
                return objects;
            }

            public override void DeserializeTo(SerializationStore store, IContainer container, bool validateRecycledTypes, bool applyDefaults)
            {
                // The recycled-type and default flags are not used, and the deserialized objects
                // are not returned.
                Deserialize(store, container);
            }
        }

        #endregion

        #region Code form

        /// <summary>
        /// Counter for the variable names of collection items; GetCode does not reset it, so a
        /// second call continues where the first stopped, with item3 following item2.
        /// </summary>
        private int m_ItemCount;

        /// <summary>
        /// Mirrors WriteMember: text values become assignments, content recurses on the property
        /// expression, and collections become new items added one by one.
        /// </summary>
        private void EmitObject(CodeExpression target, object obj, CodeStatementCollection statements)
        {
            foreach (KeyValuePair<PropertyDescriptor, MemberKind> member in GetMembers(obj))
            {
                PropertyDescriptor pd = member.Key;
                object value = pd.GetValue(obj);
                CodePropertyReferenceExpression property = new CodePropertyReferenceExpression(target, pd.Name);
                if (member.Value == MemberKind.Value)
                {
                    // The declared property type is passed so the fallback converter expression is
                    // typed by the property rather than by the value.
                    statements.Add(new CodeAssignStatement(property, ToExpression(value, pd.Converter, pd.PropertyType)));
                }
                else if (member.Value == MemberKind.Content)
                {
                    // Content is emitted as assignments on target.Property, filling the existing
                    // object as ReadObject does.
                    EmitObject(property, value, statements);
                }
                else
                {
                    foreach (object item in (IList)value)
                    {
                        // Items get the names item1, item2 and so on, so two collections never
                        // share a variable name.
                        string name = "item" + (++m_ItemCount);
                        statements.Add(new CodeVariableDeclarationStatement(item.GetType(), name, new CodeObjectCreateExpression(item.GetType())));
                        CodeVariableReferenceExpression variable = new CodeVariableReferenceExpression(name);
                        EmitObject(variable, item, statements);
                        // Each item is added only after its own members are set.
                        statements.Add(new CodeMethodInvokeExpression(property, "Add", variable));
                    }
                }
            }
        }

        /// <summary>
        /// An expression creating the value: a literal, an enum field, the constructor or member
        /// its converter describes, or else its text read back by its converter.
        /// </summary>
        private static CodeExpression ToExpression(object value, TypeConverter converter, Type type)
        {
            // Null, strings and primitive values become literals.
            if (value == null || value is string || value.GetType().IsPrimitive)
                return new CodePrimitiveExpression(value);
            // A defined enum value becomes a field reference such as Type.Member; a flags
            // combination that is not a single defined value is handled by the later cases.
            if (value is Enum && Enum.IsDefined(value.GetType(), value))
                return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(value.GetType()), value.ToString());

            // A complete InstanceDescriptor from the converter becomes a constructor call, a
            // static method call, a field or a property, with its arguments built by recursion.
            if (converter.CanConvertTo(typeof(InstanceDescriptor)))
            {
                InstanceDescriptor descriptor = converter.ConvertTo(value, typeof(InstanceDescriptor)) as InstanceDescriptor;
                if (descriptor != null && descriptor.IsComplete)
                {
                    List<CodeExpression> args = new List<CodeExpression>();
                    foreach (object arg in descriptor.Arguments)
                        args.Add(ToExpression(arg, TypeDescriptor.GetConverter(arg), arg == null ? typeof(object) : arg.GetType()));
                    MemberInfo memberInfo = descriptor.MemberInfo;
                    CodeTypeReferenceExpression declaring = new CodeTypeReferenceExpression(memberInfo.DeclaringType);
                    if (memberInfo is ConstructorInfo)
                        return new CodeObjectCreateExpression(memberInfo.DeclaringType, args.ToArray());
                    if (memberInfo is MethodInfo)
                        return new CodeMethodInvokeExpression(declaring, memberInfo.Name, args.ToArray());
                    if (memberInfo is FieldInfo)
                        return new CodeFieldReferenceExpression(declaring, memberInfo.Name);
                    // Any other member kind is taken as a static property of its declaring type.
                    return new CodePropertyReferenceExpression(declaring, memberInfo.Name);
                }
            }

            // The last resort reads the value back at run time, so a Font value, for example,
            // becomes
            // (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(text),
            // with text being its invariant converter text.
            CodeExpression getConverter = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(TypeDescriptor)),
                "GetConverter", new CodeTypeOfExpression(type));
            return new CodeCastExpression(type, new CodeMethodInvokeExpression(getConverter, "ConvertFromInvariantString",
                new CodePrimitiveExpression(converter.ConvertToInvariantString(value))));
        }

        #endregion
    }
}

// Stand-in for AutoCAD's Sheet Set Manager COM server (ACSMCOMPONENTS18Lib): only what the plug-in
// and the host call. A sheet set file is plain XML, e.g.
// <SheetSet Name="Tower"><Property Name="Client" Value="ACME" Flags="CUSTOM_SHEETSET_PROP"/>
// <Sheet Name="A-101"/><Subset Name="Structure"><Sheet Name="S-101"/></Subset></SheetSet>
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace ACSMCOMPONENTS18Lib
{
    [ComImport]
    [Guid("6A1B0F36-4C5D-4E1F-9B7A-2C3D4E5F6A7B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface AcSmSheetSetMgr
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcSmEnumDatabase GetDatabaseEnumerator();
    }

    /// <summary>
    /// The Sheet Set Manager; the last one created is the one that its CLSID activates.
    /// </summary>
    public class AcSmSheetSetMgrClass : AcSmSheetSetMgr
    {
        private static readonly Guid clsid = new Guid("DA236FEC-D990-4825-95FA-651AF4C2B407");
        private static AcSmSheetSetMgrClass current;

        // kept here, since native code holds it
        private static ClassFactory factory;

        private readonly List<AcSmDatabase> databases = new List<AcSmDatabase>();

        private delegate IntPtr ClassFactory(ref Guid requested);

        [DllImport("ole32")]
        private static extern void RegisterClassFactory(ClassFactory create);

        public AcSmSheetSetMgrClass()
        {
            current = this;
            if (factory == null)
            {
                factory = Create;
                RegisterClassFactory(factory);
            }
        }

        private static IntPtr Create(ref Guid requested)
        {
            return requested == clsid ? Marshal.GetIUnknownForObject(current) : IntPtr.Zero;
        }

        /// <summary>
        /// Open a sheet set file
        /// </summary>
        public void OpenDatabase(string fileName)
        {
            databases.Add(new AcSmDatabase(fileName));
        }

        public IAcSmEnumDatabase GetDatabaseEnumerator()
        {
            return new DatabaseEnumerator(databases);
        }
    }

    public interface IAcSmDatabase
    {
        AcSmSheetSet GetSheetSet();
        void LockDb(object lockObject);
        void UnlockDb(object lockObject, bool commit);
    }

    /// <summary>
    /// An open sheet set file; committing writes the sheet set back to it.
    /// </summary>
    public class AcSmDatabase : IAcSmDatabase
    {
        private readonly string fileName;
        private readonly AcSmSheetSet sheetSet;
        private bool locked;

        internal AcSmDatabase(string fileName)
        {
            this.fileName = fileName;
            sheetSet = new AcSmSheetSet(XElement.Load(fileName));
        }

        public AcSmSheetSet GetSheetSet()
        {
            return sheetSet;
        }

        /// <summary>
        /// Lock for changes; a locked database can't be locked again until it is unlocked
        /// </summary>
        public void LockDb(object lockObject)
        {
            if (locked)
            {
                throw new InvalidOperationException("The sheet set is locked");
            }
            locked = true;
        }

        /// <summary>
        /// Unlock, writing the sheet set back first on commit; a commit that fails leaves it locked
        /// </summary>
        public void UnlockDb(object lockObject, bool commit)
        {
            if (commit)
            {
                sheetSet.ToXml().Save(fileName);
            }
            locked = false;
        }
    }

    /// <summary>
    /// The sheet set, a subset or a sheet: an element of the file, with its properties and what it holds.
    /// </summary>
    public abstract class AcSmComponent : IAcSmComponent
    {
        private readonly string name;
        private readonly AcSmCustomPropertyBag bag = new AcSmCustomPropertyBag();
        internal readonly List<AcSmComponent> children = new List<AcSmComponent>();

        internal AcSmComponent(XElement element)
        {
            name = (string)element.Attribute("Name");
            foreach (XElement child in element.Elements())
            {
                if (child.Name == "Property")
                {
                    AcSmCustomPropertyValue value = new AcSmCustomPropertyValue();
                    value.SetFlags((PropertyFlags)Enum.Parse(typeof(PropertyFlags), (string)child.Attribute("Flags")));
                    value.SetValue((string)child.Attribute("Value"));
                    bag.SetProperty((string)child.Attribute("Name"), value);
                }
                else if (child.Name == "Sheet")
                {
                    children.Add(new AcSmSheet(child));
                }
                else if (child.Name == "Subset")
                {
                    children.Add(new AcSmSubset(child));
                }
            }
        }

        public abstract string GetTypeName();

        public string GetName()
        {
            return name;
        }

        public AcSmCustomPropertyBag GetCustomPropertyBag()
        {
            return bag;
        }

        public IAcSmEnumComponent GetSheetEnumerator()
        {
            return new ComponentEnumerator(children);
        }

        internal XElement ToXml()
        {
            // the element's name is the type's without "AcSm"
            XElement element = new XElement(GetTypeName().Substring(4), new XAttribute("Name", name));
            foreach (KeyValuePair<string, AcSmCustomPropertyValue> property in bag.properties)
            {
                element.Add(new XElement("Property", new XAttribute("Name", property.Key),
                    new XAttribute("Value", property.Value.value), new XAttribute("Flags", property.Value.flags)));
            }
            foreach (AcSmComponent child in children)
            {
                element.Add(child.ToXml());
            }
            return element;
        }
    }

    public class AcSmSheetSet : AcSmComponent
    {
        internal AcSmSheetSet(XElement element) : base(element)
        {
        }

        public override string GetTypeName()
        {
            return "AcSmSheetSet";
        }

        /// <summary>
        /// Give every sheet, at any depth, its own copy of each sheet property of the sheet set that it lacks
        /// </summary>
        public void UpdateSheetCustomProps()
        {
            UpdateSheets(this);
        }

        private void UpdateSheets(AcSmComponent parent)
        {
            foreach (AcSmComponent child in parent.children)
            {
                if (child is AcSmSheet)
                {
                    foreach (KeyValuePair<string, AcSmCustomPropertyValue> property in GetCustomPropertyBag().properties)
                    {
                        if ((property.Value.flags & PropertyFlags.CUSTOM_SHEET_PROP) != 0
                            && child.GetCustomPropertyBag().GetProperty(property.Key) == null)
                        {
                            AcSmCustomPropertyValue copy = new AcSmCustomPropertyValue();
                            copy.SetFlags(property.Value.flags);
                            copy.SetValue(property.Value.value);
                            child.GetCustomPropertyBag().SetProperty(property.Key, copy);
                        }
                    }
                }
                UpdateSheets(child);
            }
        }
    }

    public class AcSmSubset : AcSmComponent
    {
        internal AcSmSubset(XElement element) : base(element)
        {
        }

        public override string GetTypeName()
        {
            return "AcSmSubset";
        }
    }

    public class AcSmSheet : AcSmComponent
    {
        internal AcSmSheet(XElement element) : base(element)
        {
        }

        public override string GetTypeName()
        {
            return "AcSmSheet";
        }
    }

    public interface IAcSmPersist
    {
    }

    public interface IAcSmCustomPropertyBag
    {
        AcSmCustomPropertyValue GetProperty(string name);
        void SetProperty(string name, AcSmCustomPropertyValue value);
        IAcSmEnumProperty GetPropertyEnumerator();
    }

    public class AcSmCustomPropertyBag : IAcSmCustomPropertyBag
    {
        internal readonly Dictionary<string, AcSmCustomPropertyValue> properties = new Dictionary<string, AcSmCustomPropertyValue>();

        public AcSmCustomPropertyValue GetProperty(string name)
        {
            AcSmCustomPropertyValue value = null;
            if (name != null)
            {
                properties.TryGetValue(name, out value);
            }
            return value;
        }

        public void SetProperty(string name, AcSmCustomPropertyValue value)
        {
            properties[name] = value;
        }

        public IAcSmEnumProperty GetPropertyEnumerator()
        {
            return new PropertyEnumerator(properties);
        }
    }

    public class AcSmCustomPropertyValue
    {
        internal PropertyFlags flags;
        internal object value;

        public void InitNew(IAcSmCustomPropertyBag owner)
        {
            // This stub ignores owner and only clears the flags and value; the real InitNew makes
            // the bag the value's owner.
            flags = PropertyFlags.EMPTY;
            value = null;
        }

        public void SetFlags(PropertyFlags flags)
        {
            this.flags = flags;
        }

        public void SetValue(object value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Enumerates a snapshot of the items; past the end it gives the default (null).
    /// </summary>
    internal class Snapshot<T>
    {
        private readonly List<T> items;
        private int next;

        public Snapshot(IEnumerable<T> items)
        {
            this.items = new List<T>(items);
        }

        protected T Take()
        {
            return next < items.Count ? items[next++] : default(T);
        }

        public void Reset()
        {
            next = 0;
        }
    }

    internal class DatabaseEnumerator : Snapshot<AcSmDatabase>, IAcSmEnumDatabase
    {
        public DatabaseEnumerator(IEnumerable<AcSmDatabase> databases) : base(databases)
        {
        }

        public AcSmDatabase Next()
        {
            return Take();
        }
    }

    internal class ComponentEnumerator : Snapshot<AcSmComponent>, IAcSmEnumComponent
    {
        public ComponentEnumerator(IEnumerable<AcSmComponent> components) : base(components)
        {
        }

        public IAcSmComponent Next()
        {
            return Take();
        }
    }

    internal class PropertyEnumerator : Snapshot<KeyValuePair<string, AcSmCustomPropertyValue>>, IAcSmEnumProperty
    {
        public PropertyEnumerator(IEnumerable<KeyValuePair<string, AcSmCustomPropertyValue>> properties) : base(properties)
        {
        }

        public void Next(out string propname, out AcSmCustomPropertyValue ppValue)
        {
            KeyValuePair<string, AcSmCustomPropertyValue> property = Take();
            propname = property.Key;
            ppValue = property.Value;
        }
    }
}

/*
 * Declares the sheet set COM types that the indexer and form call through: a property flag enum
 * and the enumerator and component interfaces. Each is tied by GUID and marked as a type
 * identifier, so it is matched with the library's own type.
 */
using System.Runtime.InteropServices;

namespace ACSMCOMPONENTS18Lib
{
    #region Enums

    /// <summary>
    /// Flags for differentiating types of properties.
    /// </summary>
    [TypeIdentifier("38f182a8-fd8c-4dfd-92d0-0c17fc4c514d", "ACSMCOMPONENTS18Lib.PropertyFlags")]
    public enum PropertyFlags
    {
        EMPTY = 0,
        /// <summary>
        /// The flags are powers of two, so they combine bitwise; for example, 2 | 8 gives 10. The
        /// form sets 2 on sheet index values and 1 on the sheet set total.
        /// </summary>
        CUSTOM_SHEETSET_PROP = 1,
        CUSTOM_SHEET_PROP = 2,
        CUSTOM_SUBSET_PROP = 4,
        IS_CHILD = 8
    }

    #endregion

    #region Interfaces

    [ComImport]
    [Guid("E98AA590-55A6-482E-85AA-40DB9FA99C35")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAcSmEnumProperty
    {
        /// <summary>
        /// The form reads an empty returned name as the end of the properties.
        /// </summary>
        void Next([MarshalAs(UnmanagedType.BStr)] out string propname, [MarshalAs(UnmanagedType.Interface)] out AcSmCustomPropertyValue ppValue);
    }

    [ComImport]
    [Guid("631774D1-A386-4BC9-812F-A623CAD5572D")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAcSmEnumDatabase
    {
        /// <summary>
        /// Indexer treats a second non-null result as more than one open sheet set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AcSmDatabase Next();
        void Reset();
    }

    [Guid("AB0090EB-E63E-408F-B6B4-41B9C4D96078")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAcSmComponent : IAcSmPersist
    {
        /// <summary>
        /// The form lowercases this result to choose between a sheet and a subset to recurse into.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTypeName();

        [return: MarshalAs(UnmanagedType.Interface)]
        AcSmCustomPropertyBag GetCustomPropertyBag();

    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    [Guid("198DE879-57B6-4814-B4DA-C8E93CE5C9D8")]
    public interface IAcSmEnumComponent
    {
        /// <summary>
        /// A null result ends the form's sheet loop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAcSmComponent Next();
    }


    #endregion //Interfaces
}

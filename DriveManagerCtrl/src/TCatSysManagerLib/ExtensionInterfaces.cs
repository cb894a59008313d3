/*
 * Declares an enum and COM interfaces for system-manager extensions. ITcSmExtension and its
 * successors are initialised with a tree item and return extension strings chosen by
 * EXTENSION_TYPE and index, and ITcSmExtensionOwner produces and consumes XML for an extension.
 * ITcSmExtensionPP and ITcSmExtensionPP2 are initialised with the system manager, tree item and
 * extension and expose SetActivate and Caption. The dual interfaces can be called through the
 * vtable or late-bound by DispId, so both declaration order and DispIds must match the native
 * definitions. Each derived interface redeclares its base's members with new, in base order, ahead
 * of its own members.
 */
namespace TCatSysManagerLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;

    // Definition of the enumeration EXTENSION_TYPE

    public enum EXTENSION_TYPE {
        /// <summary>
        /// The values cross COM as 32-bit integers in Extension and ExtensionCount, so each numeric
        /// value must stay as it is.
        /// </summary>
        SMET_PAGE = 0,
        SMET_VIEW = 1,
        SMET_APP = 2,
        SMET_TREE = 3,
    }

    // INTERFACES

    [ComImport()]
    [Guid("C44658D3-6267-4F97-925C-E2B2136E3E60")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITcSmExtension {
        /// <summary>
        /// Init receives an ITcSmTreeItem marshaled as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        void Init([In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem);

        /// <summary>
        /// Extension takes a type and an index and returns a string marshaled from a BSTR; a null
        /// BSTR arrives as null.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Extension([In] EXTENSION_TYPE extensionType, [In] int extensionIdx);

    }

    [ComImport()]
    [Guid("126E28A9-C2AF-4234-8856-8D4859C39C4A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITcSmExtension2 : ITcSmExtension {
        /// <summary>
        /// Init and Extension are redeclared with new, keeping their DispIds and base order, so
        /// ExtensionCount lands in the vtable slot right after them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        new void Init([In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string Extension([In] EXTENSION_TYPE extensionType, [In] int extensionIdx);

        /// <summary>
        /// ExtensionCount takes the same EXTENSION_TYPE as Extension and returns an int.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int ExtensionCount([In] EXTENSION_TYPE extensionType);

    }

    [ComImport()]
    [Guid("FF43F3B2-07E8-45A0-85B7-1D403FCA5803")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITcSmExtension4 : ITcSmExtension2 {
        /// <summary>
        /// All three ITcSmExtension2 members are redeclared so that Init3 takes the fourth slot
        /// after the IDispatch methods; its DispId is 5, and no member here uses 4.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Init([In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string Extension([In] EXTENSION_TYPE extensionType, [In] int extensionIdx);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        new int ExtensionCount([In] EXTENSION_TYPE extensionType);

        /// <summary>
        /// Init3 takes the tree item and also an ITcSysManager2, both as interface pointers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        void Init3([In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem, [In] [MarshalAs(UnmanagedType.Interface)] ITcSysManager2 ipSysMan);

    }

    /// <summary>
    /// IUnknown-based, so only vtable order matters here and no DispIds are given.
    /// </summary>
    [ComImport()]
    [Guid("DF54941B-56E3-44A3-8231-6CAADB7FA94B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITcSmExtensionOwner {
        /// <summary>
        /// Returns XML as a BSTR for the given extension; an object reached through a derived
        /// interface is passed as its ITcSmExtension pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ProduceExtensionXml([In] [MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension);

        /// <summary>
        /// Takes XML as a BSTR, together with the extension it belongs to.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ConsumeExtensionXml([In] [MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension, [In] [MarshalAs(UnmanagedType.BStr)] string bstrXML);

    }

    [ComImport()]
    [Guid("C44658D4-6267-4F97-925C-E2B2136E3E60")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITcSmExtensionPP {
        /// <summary>
        /// Init takes the system manager, the tree item and the extension, in that order, each as
        /// an interface pointer.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init([In] [MarshalAs(UnmanagedType.Interface)] ITcSysManager2 ipSysMan, [In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem, [In] [MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension);

        /// <summary>
        /// The bool is marshaled with the default for COM interface parameters, a VARIANT_BOOL.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetActivate([In] bool newActivateState);

        /// <summary>
        /// The DispId is set on both the property and its getter, and the getter returns the
        /// caption as a BSTR.
        /// </summary>
        [DispId(3)]
        string Caption {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

    }

    [ComImport()]
    [Guid("8ED631CE-E164-463A-A014-654A8F8FC1E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITcSmExtensionPP2 : ITcSmExtensionPP {
        /// <summary>
        /// The three ITcSmExtensionPP members are redeclared in base order, so Init2 follows them
        /// in the vtable.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void Init([In] [MarshalAs(UnmanagedType.Interface)] ITcSysManager2 ipSysMan, [In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem, [In] [MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void SetActivate([In] bool newActivateState);

        [DispId(3)]
        new string Caption {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Init2 takes the same three interfaces as Init, plus two bools and an int languageId, all
        /// passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        void Init2([In] [MarshalAs(UnmanagedType.Interface)] ITcSysManager2 ipSysMan, [In] [MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem, [In] [MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension, bool bConfigIdActual, bool bSuperUser, int languageId);

    }
}

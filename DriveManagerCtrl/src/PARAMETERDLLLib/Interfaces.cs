/*
 * Declares the COM interfaces that managed code uses to call a native parameter library.
 * IParameterDLL hands out IEnumUnknown enumerators of parameters, groups and dependent parameters,
 * and takes language and power unit file names. Enumerated elements arrive as untyped objects, and
 * callers cast them to the other interfaces here, which queries the native object for that
 * interface. Every interface is IUnknown-based, so each call goes through the vtable slot given by
 * declaration order, and member order must not change. Methods that return void raise a failing
 * HRESULT as an exception.
 */
namespace PARAMETERDLLLib {
    using System.Collections;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    using TCatSysManagerLib;


    // INTERFACES

    [ComImport()]
    [Guid("87E78C12-F760-430A-9E2B-137E4CC373B5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameter2 {
        /// <summary>
        /// Returned as a bare IUnknown object, so callers cast it to the interface they need, such
        /// as IStaticParameterProperties2 below; the cast throws if the native object does not
        /// implement that interface.
        /// </summary>
        [DispId(1610678272)]
        object StaticProperties { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IUnknown)] get;}

        /// <summary>
        /// Like StaticProperties, this is handed out as an untyped IUnknown object for the caller
        /// to cast.
        /// </summary>
        [DispId(1610678273)]
        object DynamicProperties { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IUnknown)] get;}

        /// <summary>
        /// The custom marshaler wraps the native IEnumVARIANT in a .NET IEnumerator, so callers
        /// iterate with MoveNext and Current; setupNumber and index are passed by value to select
        /// the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getEnumeratedValuesList([In] int setupNumber, [In] int index, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))] out IEnumerator pEnumVariant);

    }

    /// <summary>
    /// A ComImport interface that derives from another does not inherit the base members' vtable
    /// slots, so they are declared again here (with new), in the base's order, ahead of the
    /// indexer, which then takes the slot after them as in the native vtable.
    /// </summary>
    [ComImport()]
    [Guid("73ECB0D3-417E-49D8-ADEE-856607722E3B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStaticParameterProperties2 : IStaticParameterProperties {
        /// <summary>
        /// Each redeclared getter keeps the base's DispId and return type; a changed type here,
        /// such as a float read as int, would misread the native return value.
        /// </summary>
        [DispId(1610678272)]
        new int Number { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678274)]
        new int DefaultValue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678276)]
        new int DataType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678277)]
        new int DisplayFormat { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678280)]
        new int IsArray { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678281)]
        new int ArrayLength { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678285)]
        new int IsStdBusReadOnly { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678291)]
        new int IsShownInPcList { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678292)]
        new int DisplayResolution { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678293)]
        new int IsEnumerated { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678294)]
        new float ConversionFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        /// <summary>
        /// Looks up a property by name: the name goes out as a BSTR and the value comes back as a
        /// VARIANT converted to object, so whatever type the VARIANT holds arrives boxed and must
        /// be cast. IndexerName makes the accessor appear as get_Property to other languages.
        /// </summary>
        [IndexerName("Property")]
        [DispId(1610743808)]
        object this[[In] [MarshalAs(UnmanagedType.BStr)] string propertyName] {
           
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;

        }

    }

    [ComImport()]
    [Guid("2D4D568F-21F0-4B3C-8E40-AC6252FA3348")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameterGroupProperties {
        /// <summary>
        /// Both the language id and the returned name travel as VARIANTs; pVarString is typed
        /// object, so the caller converts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getName([In] [MarshalAs(UnmanagedType.Struct)] object unicodeLanguageId, [MarshalAs(UnmanagedType.Struct)] out object pVarString);

        /// <summary>
        /// Child groups come back through the IEnumUnknown declared at the end of this file and are
        /// read one element at a time with RemoteNext.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getChildGroups([MarshalAs(UnmanagedType.Interface)] out IEnumUnknown pEnumUnknown);

        /// <summary>
        /// Parameter numbers come through an IEnumerator built by the same custom marshaler as
        /// getEnumeratedValuesList, so each Current is a boxed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getParameterNumbers([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))] out IEnumerator pEnumVariant);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getGroupId(out int pVal);

    }

    [ComImport()]
    [Guid("59D0B73A-FBE0-4CE2-BAF2-55927EBF5E88")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameterDLL {
        /// <summary>
        /// Declared out, so the caller's variable needs no value before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getParameters([MarshalAs(UnmanagedType.Interface)] out IEnumUnknown pEnumUnkown);

        /// <summary>
        /// Declared ref rather than out: the caller's variable must be assigned before the call,
        /// and its value is marshaled to the native side as well as read back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getParameterGroups([MarshalAs(UnmanagedType.Interface)] ref IEnumUnknown pEnumUnknown);

        /// <summary>
        /// The buffer is returned as an object unmarshaled from a VARIANT, so its concrete type is
        /// known only at run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getValidCombinations([MarshalAs(UnmanagedType.Struct)] out object pBuffer);

        /// <summary>
        /// bCleared is an int passed by reference, so it must be assigned before the call and
        /// afterwards holds whatever the native side wrote back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void clearDependentParametersList(ref int bCleared);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getDependentParameters([MarshalAs(UnmanagedType.Interface)] out IEnumUnknown pEnumUnkown);

        /// <summary>
        /// The file name is wrapped in a VARIANT, so a string passed here travels as a BSTR inside
        /// it; addPowerUnitFile takes its file name the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void addLanguageFile([In] [MarshalAs(UnmanagedType.Struct)] object fileName);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void addPowerUnitFile([In] [MarshalAs(UnmanagedType.Struct)] object fileName);

    }

    [ComImport()]
    [Guid("25EF1D0A-E617-4008-A626-16B6F0DB4EFE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameterDLL4KExtension {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void enable4KExtension();

    }

    [ComImport()]
    [Guid("9FCE714A-F0C0-48AB-97C5-4CB00753C7E9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOption {
        /// <summary>
        /// The name comes back as an object from a VARIANT, and getUID writes the id to pVal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getName([MarshalAs(UnmanagedType.Struct)] out object pVarString);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void getUID(out int pVal);

    }

    [ComImport()]
    [Guid("10EE0203-D773-4209-9656-98CD9548892E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStaticParameterProperties {
        /// <summary>
        /// The DispIds here are not contiguous, but on an IUnknown-based interface the runtime does
        /// not use them for calls; each getter's slot follows from its position, so inserting or
        /// reordering members moves every later call onto another native function.
        /// </summary>
        [DispId(1610678272)]
        int Number { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678274)]
        int DefaultValue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678276)]
        int DataType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678277)]
        int DisplayFormat { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        /// <summary>
        /// IsArray and the other Is members come back as int rather than bool, so callers receive
        /// the raw native integer.
        /// </summary>
        [DispId(1610678280)]
        int IsArray { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678281)]
        int ArrayLength { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678285)]
        int IsStdBusReadOnly { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678291)]
        int IsShownInPcList { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678292)]
        int DisplayResolution { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        [DispId(1610678293)]
        int IsEnumerated { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

        /// <summary>
        /// This is the only getter returning a 32-bit float; all the others return int.
        /// </summary>
        [DispId(1610678294)]
        float ConversionFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}

    }

    [ComImport()]
    [Guid("00000100-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumUnknown {
        /// <summary>
        /// Only the first enumerator method is declared, so no other IEnumUnknown method can be
        /// called through this type. rgelt has room for a single object, so each call fetches one
        /// element with celt 1. A pceltFetched of 0 marks the end; it comes with a success code, so
        /// no exception is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoteNext([In] uint celt, [MarshalAs(UnmanagedType.IUnknown)] out object rgelt, out uint pceltFetched);

    }
}

/*
 * COM interface bound by IID through IUnknown, so the methods must keep the exact order and
 * signatures of the native vtable.
 */
using System;
using System.Runtime.InteropServices;

namespace PARAMETERDLLLib
{
    [ComImport,
     Guid("F26EFA3A-7F16-4EE0-B94A-0CCAAC3B2F3B"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDynamicParameterProperties
    {
        /// <summary>
        /// Most getters take a setup number and an index and return a VARIANT boxed as object, so
        /// callers must check its runtime type before using it.
        /// </summary>
        void getCurrentValue(
            [In] Int32 setupNumber,
            [In] Int32 index,
            [Out, MarshalAs(UnmanagedType.Struct)] out object var);
        void getDisplayUnit(
            [In] Int32 setupNumber,
            [Out, MarshalAs(UnmanagedType.Struct)] out object pVariant);
        void getMax(
            [In] Int32 setupNumber,
            [In] Int32 index,
            [Out, MarshalAs(UnmanagedType.Struct)] out object pVariant);
        void getMin(
           [In] Int32 setupNumber,
           [In] Int32 index,
           [Out, MarshalAs(UnmanagedType.Struct)] out object pVariant);
        void getStringCurrentValue(
           [In] Int32 setupNumber,
           [In] Int32 index,
           [Out, MarshalAs(UnmanagedType.Struct)] out object pVariant);
        /// <summary>
        /// Writes a 32-bit value and reports the outcome in pReturn; a failing HRESULT is raised as
        /// a COMException rather than returned.
        /// </summary>
        void setCurrentValue(
           [In] Int32 setupNumber,
           [In] Int32 index,
           [In] Int32 value,
           out Int32 pReturn);
        void isValidValue(
           [In] Int32 setupNumber,
           [In] Int32 index,
           [In] Int32 value,
           out Int32 pReturn);
        /// <summary>
        /// getName and getHelpText take no setup number or index.
        /// </summary>
        void getName(
            [Out, MarshalAs(UnmanagedType.Struct)] out object pVariant);
        void getHelpText(
            [Out, MarshalAs(UnmanagedType.Struct)] out object pVariant);
    }
}

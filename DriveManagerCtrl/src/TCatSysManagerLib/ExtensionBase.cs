using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TCatSysManagerLib
{
   /// <summary>
   /// Imported COM interface: the GUID must match the type registered by the system manager, or
   /// casting the COM object to this interface fails. Declared here in place of the interop
   /// assembly's type, so a host or a test can hand in its own implementation.
   /// </summary>
   [ComImport, Guid("5E6EBF04-502E-4C85-AB85-C540F45E1767")]
   public interface ITcSmExtensionPP3 : ITcSmExtensionPP2
   {

      /// <summary>
      /// DispIds fix the dispatch numbers late-bound callers use, so they must not be renumbered.
      /// </summary>
      [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
      void Init([In, MarshalAs(UnmanagedType.Interface)] ITcSysManager2 ipSysMan, [In, MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem, [In, MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension);
      [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
      void SetActivate([In] bool newActivateState);
      [DispId(3)]
      string Caption { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
      /// <summary>
      /// Same as Init, with extra session flags and the language to use on the page.
      /// </summary>
      [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
      void Init2([In, MarshalAs(UnmanagedType.Interface)] ITcSysManager2 ipSysMan, [In, MarshalAs(UnmanagedType.Interface)] ITcSmTreeItem ipItem, [In, MarshalAs(UnmanagedType.Interface)] ITcSmExtension ipExtension,
         bool bConfigIdActual, bool bSuperUser, int languageId);

      [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
      void UpdateData([In] bool bSaveAndValidate);
   }

   // Richtet eine Schnittstelle ein, über die auf die Eigenschaften und die Methodensätze der Baumelemente der
   // Systemverwaltung zugegriffen werden kann
   [ComImport, Guid("A935C4B0-668C-42C9-9815-0441FCB623C6")]
   public interface ITcSmTreeItem : IEnumerable
   {
      
      /// <summary>
      /// The dispatch id must match the one the system manager exposes for this property.
      /// </summary>
      [DispId(0x60020009)]
      ITcSmTreeItem Parent {[return: MarshalAs(UnmanagedType.Interface)]
                           [MethodImpl(MethodImplOptions.InternalCall)]
                           get; }

      /// <summary>
      /// Returns the item as an XML string; by default child items are included.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      string ProduceXml([In] bool bRecursive = true);

      [MethodImpl(MethodImplOptions.InternalCall)]
      void ConsumeXml([In, MarshalAs(UnmanagedType.BStr)] string bstrXML);
   }

   /// <summary>
   /// Declared as IUnknown-only, so calls go through the vtable and member order must match the
   /// native interface exactly.
   /// </summary>
   [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("364EDD76-197E-4BA0-8501-46487D6EF9C9")]
   [TypeIdentifier]
   public interface ITcSmTreeItemExtension
   {
      [MethodImpl(MethodImplOptions.InternalCall)]
      void Recalc( out bool pbUpdateView );

      [MethodImpl(MethodImplOptions.InternalCall)]
      void Freshup();

      [MethodImpl(MethodImplOptions.InternalCall)]
		bool CheckConfig();         // Check (and correction) current config

      /// <summary>
      /// bReloadRequired is an output only; callers read it after the scan returns.
      /// </summary>
      [MethodImpl(MethodImplOptions.InternalCall)]
      void ScanDevices([In] bool bQuiet,             // don't ask with info msg before scanning devices 
                       [In] bool bVerify,            // verify devices after scan?
                       [Out]out bool bReloadRequired); // returns TRUE if now the config tree should be reloaded

      [MethodImpl(MethodImplOptions.InternalCall)]
      bool IsScanDevicesAvailable();
   }
}

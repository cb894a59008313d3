// Stand-in for the host program (the PLC system manager): does the host's part for the plug-in, no
// more. Settings, a slave's tree item from an XML file, the extension and its page by their GUIDs.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using TCatSysManagerLib;

namespace TwinCatHost
{
    /// <summary>
    /// Usage: TwinCatHost.exe treeItem.xml [p600DataFolder p400DataFolder]. Without the folders,
    /// stubs/P600Data and stubs/P400Data of the repo the program lies in are used.
    /// </summary>
    internal static class Program
    {
        private const string ItemName = "/TreeItem/ItemName";
        private const string InitCmds = "/TreeItem/EtherCAT/Slave/Mailbox/CoE/InitCmds/InitCmd";

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: TwinCatHost.exe treeItem.xml [p600DataFolder p400DataFolder]");
                return 2;
            }
            string stubs = FindStubsFolder();
            WriteSettings(args.Length == 3 ? args[1] : Path.Combine(stubs, "P600Data"),
                          args.Length == 3 ? args[2] : Path.Combine(stubs, "P400Data"));

            var treeItem = new TreeItem(args[0]);
            var sysManager = new SysManager();
            Console.WriteLine("Slave: " + treeItem.Document.SelectSingleNode(ItemName)?.InnerText);
            PrintInitCmds(treeItem, "InitCmds before");

            Application.EnableVisualStyles();
            var extension = (ITcSmExtension4)CreateByGuid(DriveManagerCtrl.Guids.DriveManagerPluginGUID);
            extension.Init3(treeItem, sysManager);
            if (extension.ExtensionCount(EXTENSION_TYPE.SMET_PAGE) < 1)
            {
                Console.Error.WriteLine("The plug-in has no property page.");
                return 1;
            }
            var page = (ITcSmExtensionPP3)CreateByGuid(extension.Extension(EXTENSION_TYPE.SMET_PAGE, 0));
            page.Init2(sysManager, treeItem, extension, true, false, 1033);
            page.SetActivate(true);

            var window = new Form { Text = page.Caption + " - " + treeItem.Document.SelectSingleNode(ItemName)?.InnerText, Width = 900, Height = 600 };
            var pageControl = (Control)page;
            pageControl.Dock = DockStyle.Fill;
            window.Controls.Add(pageControl);
            window.FormClosing += (s, e) => page.UpdateData(true);
            Application.Run(window);

            PrintInitCmds(treeItem, "InitCmds after");
            return 0;
        }

        /// <summary>
        /// The folder "stubs" above the program (bin/Debug/net48 of stubs/TwinCatHost).
        /// </summary>
        private static string FindStubsFolder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "P600Data")))
            {
                dir = dir.Parent;
            }
            return dir?.FullName ?? "";
        }

        /// <summary>
        /// Points the plug-in at the installed drive data, as the maker's installation does.
        /// </summary>
        private static void WriteSettings(string p600DataFolder, string p400DataFolder)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dorrevia Drives\XMLDB"))
            {
                key.SetValue("DriveTablePath", Path.GetFullPath(p600DataFolder));
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dorrevia Drives\SharedSource"))
            {
                key.SetValue("Path", Path.GetFullPath(p400DataFolder));
            }
        }

        /// <summary>
        /// Creates the plug-in class that carries the GUID (the host would ask COM for it).
        /// </summary>
        private static object CreateByGuid(string guid)
        {
            Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriveManagerCtrl.dll"));
            Type type = plugin.GetTypes().Single(t => t.IsClass &&
                new Guid(guid) == new Guid(t.GetCustomAttribute<GuidAttribute>()?.Value ?? Guid.Empty.ToString()));
            return Activator.CreateInstance(type);
        }

        private static void PrintInitCmds(TreeItem treeItem, string title)
        {
            Console.WriteLine(title + ":");
            foreach (XmlNode initCmd in treeItem.Document.SelectNodes(InitCmds))
            {
                Console.WriteLine("  {0,-40} Index {1,5} SubIndex {2,3} Data {3}{4}",
                    initCmd.SelectSingleNode("Comment")?.InnerText, initCmd.SelectSingleNode("Index")?.InnerText,
                    initCmd.SelectSingleNode("SubIndex")?.InnerText, initCmd.SelectSingleNode("Data")?.InnerText,
                    initCmd.Attributes["Fixed"] != null ? " (fixed)" : "");
            }
        }
    }

    internal sealed class SysManager : ITcSysManager2
    {
    }

    /// <summary>
    /// The slave's tree item over an XML document; ConsumeXml takes the whole item back.
    /// </summary>
    internal sealed class TreeItem : ITcSmTreeItem
    {
        public XmlDocument Document { get; } = new XmlDocument();

        public TreeItem(string xmlFile)
        {
            Document.Load(xmlFile);
        }

        public ITcSmTreeItem Parent => null;

        public string ProduceXml(bool bRecursive = true) => Document.OuterXml;

        public void ConsumeXml(string bstrXML) => Document.LoadXml(bstrXML);

        public IEnumerator GetEnumerator() => new object[0].GetEnumerator();
    }
}

using System;
using System.Collections;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using TCatSysManagerLib;

// The tests share the registry settings and the helper-process environment variables.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DriveManagerCtrl.Tests
{
    /// <summary>
    /// Points the plug-in at the stand-in installed data under stubs/ the way an installation does:
    /// through its HKLM settings. Dispose removes what was written.
    /// </summary>
    internal sealed class InstalledData : IDisposable
    {
        public const string P600Key = @"SOFTWARE\Dorrevia Drives\XMLDB";
        public const string SharedSourceKey = @"SOFTWARE\Dorrevia Drives\SharedSource";

        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "DriveManager.slnx")))
                    dir = dir.Parent;
                return dir?.FullName ?? throw new DirectoryNotFoundException("repository root");
            }
        }

        public static string P600DataPath => Path.Combine(RepoRoot, "stubs", "P600Data");
        public static string P400DataPath => Path.Combine(RepoRoot, "stubs", "P400Data");

        public InstalledData(string p600Path = null, string sharedSourcePath = null)
        {
            Set(P600Key, "DriveTablePath", p600Path ?? P600DataPath);
            Set(SharedSourceKey, "Path", sharedSourcePath ?? P400DataPath);
        }

        private static void Set(string key, string name, string value)
        {
            using (var k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(P600Key, false);
            Registry.LocalMachine.DeleteSubKeyTree(SharedSourceKey, false);
        }
    }

    /// <summary>
    /// A slave's tree item over its XML, as the host hands it in: an XML text, or a sample file of
    /// stubs/TwinCatHost.
    /// </summary>
    internal sealed class XmlTreeItem : ITcSmTreeItem
    {
        public const string InitCmds = "/TreeItem/EtherCAT/Slave/Mailbox/CoE/InitCmds/InitCmd";

        public readonly XmlDocument Document = new XmlDocument();

        public XmlTreeItem(string xmlOrSample)
        {
            if (xmlOrSample.StartsWith("<"))
                Document.LoadXml(xmlOrSample);
            else
                Document.Load(Path.Combine(InstalledData.RepoRoot, "stubs", "TwinCatHost", xmlOrSample));
        }

        public ITcSmTreeItem Parent => null;

        public string ProduceXml(bool bRecursive = true) => Document.OuterXml;

        public void ConsumeXml(string bstrXML) => Document.LoadXml(bstrXML);

        public IEnumerator GetEnumerator() => new object[0].GetEnumerator();

        public string Data(int index) =>
            Document.SelectSingleNode(InitCmds + "[Index='" + index + "']/Data")?.InnerText;
    }

    /// <summary>Sets an environment variable (the helper process inherits it) and restores it on Dispose.</summary>
    internal sealed class Env : IDisposable
    {
        private readonly string _name;
        private readonly string _old;

        public Env(string name, string value)
        {
            _name = name;
            _old = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(_name, _old);
        }
    }
}

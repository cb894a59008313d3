using System.Runtime.InteropServices;
using TCatSysManagerLib;

namespace DriveManagerCtrl
{
    /// <summary>
    /// The plug-in's entry class: the system manager creates it by its GUID and asks it for its
    /// extensions. It has one property page, <see cref="ExtensionPP"/>.
    /// </summary>
    [ComVisible(true)]
    [Guid(Guids.DriveManagerPluginGUID)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DriveManagerExtension : ITcSmExtension4
    {
        private ITcSmTreeItem _treeItem;
        private ITcSysManager2 _sysManager;

        public void Init(ITcSmTreeItem ipItem)
        {
            _treeItem = ipItem;
        }

        public void Init3(ITcSmTreeItem ipItem, ITcSysManager2 ipSysMan)
        {
            _treeItem = ipItem;
            _sysManager = ipSysMan;
        }

        public int ExtensionCount(EXTENSION_TYPE extensionType)
        {
            return extensionType == EXTENSION_TYPE.SMET_PAGE ? 1 : 0;
        }

        /// <summary>
        /// The GUID of the page class the host creates; null for anything but page 0.
        /// </summary>
        public string Extension(EXTENSION_TYPE extensionType, int extensionIdx)
        {
            if (extensionType == EXTENSION_TYPE.SMET_PAGE && extensionIdx == 0)
            {
                return Guids.ExtensionPP_GUID;
            }
            return null;
        }
    }
}

/*
 * Contract for a modal form that receives, edits and returns a DriveDescriptor; a Form subclass
 * already supplies ShowDialog.
 */
using System.Windows.Forms;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Interfaces
{
    interface NewDriveFormInterface
    {
        void SetDriveDescriptor(DriveDescriptor driveDescriptor);
        DriveDescriptor GetDriveDescriptor();
        void LoadSettings();
        DialogResult ShowDialog();
    }
}

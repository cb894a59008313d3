/*
 * Contract for a Windows Forms dialog that takes and returns a DriveDescriptor, loads settings and
 * shows modally.
 */
using System.Windows.Forms;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Interfaces
{
    public interface INewDriveForm
    {
        void SetDriveDescriptor(DriveDescriptor driveDescriptor);
        DriveDescriptor GetDriveDescriptor();
        void LoadSettings();
        DialogResult ShowDialog();
    }
}

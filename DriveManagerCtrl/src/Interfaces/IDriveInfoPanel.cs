/*
 * Declares the contract for a panel that shows drive details: it receives an extension, a drive
 * descriptor and an identification result with a message, and can reset or mark its labels.
 */
namespace DriveManagerCtrl.Interfaces
{
    public interface IDriveInfoPanel
    {
        void SetExtension(ExtensionPP extension);
        void ApplyDriveDescriptor(DriveManagerCtrl.Source.DriveDescriptor driveDescriptor);
        void SetIdentificationResult(DriveManagerCtrl.Source.IdentificationResult identificationResult, string message);
        void ResetLabels();
        /// <summary>
        /// Compares two descriptors to decide which labels to mark.
        /// </summary>
        void HighlightUpdatedLabels(DriveManagerCtrl.Source.DriveDescriptor current, DriveManagerCtrl.Source.DriveDescriptor other);
    }
}

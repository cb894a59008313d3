namespace DriveManagerCtrl.Interfaces
{
    public interface IDriveInfoPanel
    {
        void SetExtension(ExtensionPP extension);
        /// <summary>
        /// The leading underscore on the parameter names does not affect callers.
        /// </summary>
        void ApplyDriveDescriptor(DriveManagerCtrl.Source.DriveDescriptor _driveDescriptor);
        void SetIdentificationResult(DriveManagerCtrl.Source.IdentificationResult identificationResult, string message);
        void ResetLabels();
        /// <summary>
        /// Compares two descriptors to decide which labels to mark.
        /// </summary>
        void HighlightUpdatedLabels(DriveManagerCtrl.Source.DriveDescriptor _current, DriveManagerCtrl.Source.DriveDescriptor _other);
    }
}

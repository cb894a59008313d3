/*
 * Four identification outcomes; IdenticalConfiguration is zero and therefore the default.
 */
namespace DriveManagerCtrl.Source
{
    public enum IdentificationResult
    {
        IdenticalConfiguration,
        DifferentConfiguration,
        IdentificationFailed,
        DriveSeriesError
    }
}

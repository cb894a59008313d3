/*
 * Two drive families; P400 is zero and therefore the default.
 */
namespace DriveManagerCtrl.Source
{
    public enum DriveFamily
    {
        P400,
        P600
    }
}

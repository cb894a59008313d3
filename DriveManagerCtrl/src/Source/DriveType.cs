/*
 * Online or Startup; Online is zero, so it is the default.
 */
namespace DriveManagerCtrl.Source
{
    public enum DriveType
    {
        Online,
        Startup
    };
}

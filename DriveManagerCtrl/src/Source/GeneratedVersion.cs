/*
 * Version parts as compile-time constants, so referencing assemblies embed these values when they
 * are built.
 */
namespace DriveManagerCtrl.Source
{
    public struct GeneratedVersion
    {
        public const int MajorNumber = 3;
        public const int MinorNumber = 0;
        public const int BuildNumber = 99;
        public const string BuildType = "RC";
    }
}

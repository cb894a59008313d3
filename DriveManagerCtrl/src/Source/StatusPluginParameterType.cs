/*
 * Three status plugin parameter kinds; XmlParameter is zero and therefore the default.
 */
namespace DriveManagerCtrl.Source
{
    public enum StatusPluginParameterType
    {
        XmlParameter,
        Reference,
        Profile
    }
}

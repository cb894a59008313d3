/*
 * Tree node kinds; Root is zero and therefore the default.
 */
namespace DriveManagerCtrl.Source
{
    public enum TreeNodeType
    {
        Root,
        OfflineDrive,
        OnlineDrive,
        ParameterNode,
        StatusPlugin
    }
}

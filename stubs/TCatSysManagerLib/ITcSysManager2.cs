// Stand-in for the host's interop assembly: only ITcSysManager2, the one interface of it that the
// plug-in uses and does not declare itself. The plug-in only keeps and hands on the instance the
// host gives it, so the stand-in declares no members.
namespace TCatSysManagerLib
{
    public interface ITcSysManager2
    {
    }
}

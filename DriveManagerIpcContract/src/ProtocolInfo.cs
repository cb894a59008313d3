namespace DriveManager.Ipc.Contract
{
    // Wire-format version advertised by every frame. The integer mirror
    // `g_driveMgrIpcProtocolVersion` and the matching string
    // `g_driveMgrIpcProtocolVersionString` in DriveMgr_Ipc.cpp must agree with
    // this constant on every commit.
    public static class ProtocolInfo
    {
        /// <summary>
        /// Stamped on every request, response and snapshot by default; both ends must change it
        /// together.
        /// </summary>
        public const string Version = "1.0";
    }
}

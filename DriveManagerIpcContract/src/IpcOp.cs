namespace DriveManager.Ipc.Contract
{
    // Op discriminator carried on every request frame. The plugin's
    // HandleRequest switch (DriveMgr_Ipc.cpp) matches these values directly,
    // so any change here must be mirrored in the plugin.
    public enum IpcOp
    {
        /// <summary>
        /// The numbers are matched directly by the other side, so they must never be renumbered or
        /// reused.
        /// </summary>
        CreateDrive   = 1,
        SetValue      = 2,
        IsValidValue  = 3,
        RefreshDynamic= 4,
        Dispose       = 5,
        /// <summary>
        /// Ping has no request or response payload of its own.
        /// </summary>
        Ping          = 6,
        GetValidCombinations = 7,
        /// <summary>
        /// Appended with a new number rather than placed next to SetValue, so the existing values
        /// keep their numbers.
        /// </summary>
        SetValues     = 8
    }
}

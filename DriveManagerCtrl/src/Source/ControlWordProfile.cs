/*
 * Control-word profiles with explicit, non-contiguous int codes, so casting any other int gives an
 * unnamed value.
 */
namespace DriveManagerCtrl.Source
{
    public enum ControlWordProfile : int
    {
        FcProfile = 0,
        ProfiDrive = 1,
        FcMotion = 3,
        Odva = 5,
        CanOpenDsp402 = 7,
        Mco = 8,
        ProfiDriveV4_2 = 22,
        VikNamur = 24,
    }
}

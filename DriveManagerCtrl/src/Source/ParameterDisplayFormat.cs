/*
 * Internal display format codes. Values 0 to 9 run in sequence, but DISPLAY_FORMAT_MS jumps to
 * 100, so range checks cannot assume the codes are contiguous.
 */
namespace DriveManagerCtrl.Source
{
    enum ParameterDisplayFormat
    {
        DISPLAY_FORMAT_DECIMAL = 0,
        DISPLAY_FORMAT_BINARY = 1,
        DISPLAY_FORMAT_HEX = 2,
        DISPLAY_FORMAT_SET = 3,
        DISPLAY_FORMAT_DHM = 4,
        DISPLAY_FORMAT_DHMS = 5,
        DISPLAY_FORMAT_DHMW = 6,
        DISPLAY_FORMAT_HM = 7,
        DISPLAY_FORMAT_HMS = 8,
        DISPLAY_FORMAT_HMSMS = 9,
        DISPLAY_FORMAT_MS = 100
    };
}

/*
 * Fixed numeric codes for parameter data types. Zero is NOT_DEFINED, and the codes skip values, so
 * casting an unlisted number gives a value that matches no member.
 */
namespace DriveManagerCtrl
{
    public enum DataType { NOT_DEFINED = 0, INTEGER8 = 0x02, INTEGER16 = 0x03, INTEGER32 = 0x04, UNSIGNED8 = 0x05, UNSIGNED16 = 0x06, UNSIGNED32 = 0x07, VISIBLE_STRING = 0x09, BYTE_STRING = 0x0A, TIMEOFDAY = 0x0C, NORM_VALUE_N2 = 0x21, BIT_SEQUENCE = 0x23, TIMEOFDAY_WITHOUT_DATE = 0x34, TIME_DIFFERENCE_WITH_DATE_INDICATION = 0x35, TIME_DIFFERENCE_WITHOUT_DATE_INDICATION = 0x36 }
}

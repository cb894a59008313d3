using System.Collections.Generic;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Display texts of the power size and voltage keys that P400 PUD file names carry.
    /// </summary>
    internal class DriveMapping
    {
        private static readonly DriveMapping _instance = new DriveMapping();

        /// <summary>
        /// Power size key -> display text, in ascending power order.
        /// </summary>
        public Dictionary<string, string> PowerSizes { get; } = new Dictionary<string, string>
        {
            { "0K75", "0.75 kW" },
            { "1K5", "1.5 kW" },
            { "2K2", "2.2 kW" },
            { "4K0", "4.0 kW" },
            { "7K5", "7.5 kW" },
            { "15K", "15 kW" },
        };

        /// <summary>
        /// Voltage key -> display text, in ascending voltage order.
        /// </summary>
        public Dictionary<string, string> Voltages { get; } = new Dictionary<string, string>
        {
            { "V230", "200-240 V" },
            { "V400", "380-480 V" },
            { "V690", "525-690 V" },
        };

        public static DriveMapping Instance()
        {
            return _instance;
        }
    }
}

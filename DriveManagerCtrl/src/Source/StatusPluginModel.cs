/*
 * Holds what the status plugin shows: a drive platform label and a list of parameters, each with
 * bit descriptions keyed by control word profile. ProfileNames gives display text for eight
 * profiles. ProfilesWithBits lists the four profiles that StatusPluginDataProvider fills when an
 * entry's bits are shared across profiles.
 */
using System.Collections.Generic;
using DriveManagerCtrl.Interfaces;

namespace DriveManagerCtrl.Source
{
    public class StatusPluginModel
    {
        public string DrivePlatform { get; set; }

        public List<ParameterInfo> Parameters { get; set; } = new List<ParameterInfo>();

        public static readonly IReadOnlyDictionary<ControlWordProfile, string> ProfileNames =
            new Dictionary<ControlWordProfile, string>
            {
                { ControlWordProfile.FcProfile, "FC profile" },
                { ControlWordProfile.ProfiDrive, "PROFIdrive profile" },
                { ControlWordProfile.FcMotion, "FC Motion Profile" },
                { ControlWordProfile.Odva, "ODVA" },
                { ControlWordProfile.CanOpenDsp402, "CANopen DSP 402" },
                { ControlWordProfile.Mco, "MCO" },
                { ControlWordProfile.ProfiDriveV4_2, "PROFIdrive v4_2 profile" },
                { ControlWordProfile.VikNamur, "VIK-NAMUR" },
            };

        /// <summary>
        /// Odva, Mco, ProfiDriveV4_2 and VikNamur have display names but are absent here, so shared
        /// bit lists never get keys for them.
        /// </summary>
        public static readonly IReadOnlyList<ControlWordProfile> ProfilesWithBits = new List<ControlWordProfile>
        {
            ControlWordProfile.FcProfile,
            ControlWordProfile.ProfiDrive,
            ControlWordProfile.FcMotion,
            ControlWordProfile.CanOpenDsp402,
        };

        public class ParameterInfo
        {
            /// <summary>
            /// Null means no profile is chosen; StatusPluginDataProvider leaves it unset.
            /// </summary>
            public ControlWordProfile? ActiveProfile { get; set; }

            /// <summary>
            /// The provider sets this when the entry carries BitsByProfile rather than one shared
            /// list.
            /// </summary>
            public bool IsProfileDependent { get; set; }

            public string Name { get; set; }

            public string Language { get; set; }

            public IParameterID ParameterID { get; set; }

            /// <summary>
            /// A profile with no key has no bit descriptions; when bits are shared, keys exist only
            /// for ProfilesWithBits.
            /// </summary>
            public Dictionary<ControlWordProfile, List<BitInfo>> Bits { get; set; } = new Dictionary<ControlWordProfile, List<BitInfo>>();

            public class BitInfo
            {
                public string LowValueText { get; set; }

                public string HighValueText { get; set; }

                public string ExplanationText { get; set; }
            }
        }
    }
}

/*
 * Builds the status-plugin model for one drive. It picks the P400 or P600 entry table from
 * StatusPluginData and looks up each entry's parameter on the online drive. For each parameter it
 * finds, it attaches bit descriptions keyed by control word profile. The resulting
 * StatusPluginModel carries a platform label and a ParameterInfo for every parameter that was
 * found.
 */
using System.Collections.Generic;
using DriveManagerCtrl;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using static DriveManagerCtrl.Source.StatusPluginModel;

namespace DriveManagerCtrl.Source
{
    internal static class StatusPluginDataProvider
    {
        public static StatusPluginModel Build(ExtensionPP extension, DriveFamily driveFamily)
        {
            var model = new StatusPluginModel();

            List<StatusPluginData.Entry> entries;
            // Any family other than P400 takes the P600 table and the "P600" label.
            if (driveFamily == DriveFamily.P400)
            {
                model.DrivePlatform = "P400";
                entries = StatusPluginData.P400;
            }
            else
            {
                model.DrivePlatform = "P600";
                entries = StatusPluginData.P600;
            }

            foreach (var entry in entries)
            {
                // For P600 only parameters 1600 and 1603 are kept from the table; every other
                // entry is skipped before any lookup.
                if (driveFamily == DriveFamily.P600 && (entry.Number != 1600 && entry.Number != 1603))
                    continue;

                var id = new ParameterID(entry.Number, 65535);
                IParameter parameter = extension.OnlineDrive.GetParameter(id);
                // Parameters the online drive does not return are left out, so the model can hold
                // fewer parameters than the table has entries.
                if (parameter != null)
                {
                    var parameterInfo = new ParameterInfo
                    {
                        Name = parameter.Name,
                        ParameterID = id,
                        Language = "English",
                        Bits = BuildBits(entry),
                        IsProfileDependent = entry.BitsByProfile != null,
                    };

                    model.Parameters.Add(parameterInfo);
                }
            }

            return model;
        }

        private static Dictionary<ControlWordProfile, List<ParameterInfo.BitInfo>> BuildBits(StatusPluginData.Entry entry)
        {
            var result = new Dictionary<ControlWordProfile, List<ParameterInfo.BitInfo>>();

            // Shared bits are added under each of the four ProfilesWithBits keys as the same list
            // instance, so a change to one profile's list shows in all of them.
            if (entry.SharedBits != null)
            {
                foreach (var profile in ProfilesWithBits)
                    result.Add(profile, entry.SharedBits);
            }
            else
            {
                // Per-profile bits are copied key by key, so only profiles named in the entry get
                // a key.
                foreach (var kvp in entry.BitsByProfile)
                    result.Add(kvp.Key, kvp.Value);
            }

            return result;
        }
    }
}

/*
 * Builds a drive from the P600 parameter XML. It finds the description file, adds option tokens to
 * the info string when needed, and parses the XML for that variant. It then creates parameters
 * from the valid records and builds the group tree and download order from the parsed data.
 * Missing files or a failed parse are logged and return null. Any exception is logged, raised
 * through DiagnosticCreateError, and also returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using static DriveManagerCtrl.Source.FileLogger;
using DriveManagerCtrl.Source.P600Xml;

namespace DriveManagerCtrl
{
    /// <summary>
    /// Drive built from the multi-variant P600 parameter XML (variant scoping via
    /// DriveInfoString ;O1=/;O2= tokens), constructing scoped parameters and
    /// groups directly from the parsed XML data.
    /// </summary>
    public sealed class P600Drive : Drive
    {
        internal P600Drive(Dictionary<IParameterID, IParameter> parameters) : base(parameters) { }

        public static Drive? Create(DriveDescriptor driveDescriptor, DriveType driveType, int driveId)
        {
            try
            {
                var driveDataPath = P600XmlUtils.GetXmlFilesPath(P600DriveManager.KeyCode);
                var driveDataFileName = P600DriveManager.GetParameterDescriptionFileName(driveDescriptor.DriveInfoString);

                if (string.IsNullOrEmpty(driveDataFileName) || string.IsNullOrEmpty(driveDataPath))
                {
                    Log.Error("[P600Drive] P600 XML path or descriptor file not found.");
                    return null;
                }

                string driveInfoFile = System.IO.Path.Combine(driveDataPath, driveDataFileName);
                string driveInfoParams = driveDescriptor.DriveInfoString;

                // Option tokens are appended only when neither ";O1=" nor ";O2=" is present. Uids
                // of 1 or less add nothing, so o1=5 and o2=1 append only ";O1=5".
                if (!driveInfoParams.Contains(";O1=") && !driveInfoParams.Contains(";O2="))
                {
                    int o1 = P600DriveManager.GetOptionUid(
                        driveDescriptor.DriveSeries, driveDescriptor.SoftwareVersion, 1, driveDescriptor.OptionA);
                    int o2 = P600DriveManager.GetOptionUid(
                        driveDescriptor.DriveSeries, driveDescriptor.SoftwareVersion, 2, driveDescriptor.OptionB);
                    if (o1 > 1) driveInfoParams += $";O1={o1}";
                    if (o2 > 1) driveInfoParams += $";O2={o2}";
                }

                var driveData = P600ParamXmlParser.Parse(driveInfoFile, "English", driveInfoParams);
                if (driveData == null)
                {
                    Log.Error("[P600Drive] P600 XML parse returned null — variant not found.");
                    return null;
                }

                var parameters = new Dictionary<IParameterID, IParameter>(new ParameterIDEqualityComparer());
                var drive = new P600Drive(parameters) { DriveDescriptor = driveDescriptor };

                foreach (var kvp in driveData.ValidRecordsByParamIndex)
                {
                    var dict = ParameterFactory.CreateP600XmlParameters(drive, kvp.Value, driveType);
                    // Dictionary.Add throws on an id already added from another record; the catch
                    // below then fails the whole creation.
                    foreach (var p in dict) parameters.Add(p.Key, p.Value);
                }

                // Groups and download order are built only after every parameter is in the
                // dictionary, because both look parameters up by id.
                drive.CreateXmlDriveGroups(driveData);
                drive.CreateXmlDownloadOrder(driveData);
                drive.DriveType = driveType;

                return drive;
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                DiagnosticCreateError?.Invoke(ex);
                return null;
            }
        }

        private void CreateXmlDriveGroups(P600DriveData driveData)
        {
            AllParametersGroup = new DriveGroup() { FullName = "All Parameters" };

            P600GroupRecord? rootGroup = driveData.RootGroup;
            if (rootGroup == null) return;

            // Major groups, child groups and parameter numbers are all visited in ascending order.
            foreach (var majorEntry in rootGroup.SubGroups.OrderBy(kv => kv.Key))
            {
                P600GroupRecord majorGroup = majorEntry.Value;
                DriveGroup groupInstance = new DriveGroup() { Name = majorGroup.GroupName, GroupType = DriveGroup.Type.Group };
                // Restarts at 0 for each major group and is updated through GetMajorGroupId as
                // child groups are kept.
                int majorGroupId = 0;

                foreach (var childEntry in majorGroup.SubGroups.OrderBy(kv => kv.Key))
                {
                    P600GroupRecord childGroup = childEntry.Value;
                    var subGroup = new DriveGroup() { Name = childGroup.GroupName, GroupType = DriveGroup.Type.SubGroup };

                    foreach (int num in childGroup.ParameterNumbers.OrderBy(n => n))
                    {
                        // A number is first tried as a scalar (index 65535); when it is found and
                        // new, the indexed probe is skipped.
                        var id = new ParameterID((ushort)num, 65535);
                        IParameter? p = GetParameter(id);
                        if (p != null && !subGroup.Parameters.Contains(p))
                        {
                            subGroup.Parameters.Add(p);
                            continue;
                        }
                        // Indices 0..254 are then probed in order, stopping at the first missing
                        // or already-added one. If indices 0, 1 and 3 exist, only 0 and 1 join the
                        // group.
                        for (ushort i = 0; i < 255; i++)
                        {
                            id = new ParameterID((ushort)num, i);
                            IParameter? pi = GetParameter(id);
                            if (pi == null || subGroup.Parameters.Contains(pi)) break;
                            subGroup.Parameters.Add(pi);
                        }
                    }

                    // Empty subgroups are dropped and get no minor id.
                    if (subGroup.Parameters.Count > 0)
                    {
                        groupInstance.SubGroups.Add(subGroup);
                        GetMajorGroupId(ref majorGroupId, groupInstance);
                        subGroup.GroupId = (ushort)GetMinorGroupId(groupInstance);
                        subGroup.GenerateGroupFullName(subGroup.Name, (ushort)majorGroupId, subGroup.GroupId);
                    }
                }

                // The major group is kept only if its first subgroup has parameters.
                if (groupInstance.SubGroups.Count > 0 && groupInstance.SubGroups.ElementAt(0).Parameters.Count > 0)
                {
                    groupInstance.GroupId = (ushort)majorGroupId;
                    groupInstance.GenerateGroupFullName(groupInstance.Name, groupInstance.GroupId);
                    AllParametersGroup.SubGroups.Add(groupInstance);
                }
            }

            // Orders the top-level groups by their major id.
            AllParametersGroup.SubGroups.Sort((x, y) => x.GroupId.CompareTo(y.GroupId));
        }

        private void CreateXmlDownloadOrder(P600DriveData driveData)
        {
            // Numbers in the update sequence come first, in listed order, and any numbers left
            // over follow.
            var remainingNumbers = GetAllParameterNumbers();
            foreach (int num in driveData.ParameterUpdateSequenceParamNumbers)
            {
                var paramIDs = GetParameterIDs(num);
                // For 156, every id after the first is added in reverse before the full forward
                // list. Ids [a,b,c] give c,b,a,b,c, so b and c appear twice.
                if (num == 156)
                {
                    var reversed = GetParameterIDs(num);
                    reversed.RemoveAt(0);
                    reversed.Reverse();
                    DownloadOrder.AddRange(reversed);
                }
                DownloadOrder.AddRange(paramIDs);
                // This keeps a sequenced number from being appended again by the tail loop. A
                // number listed twice in the sequence is still added twice.
                remainingNumbers.Remove(num);
            }
            foreach (int num in remainingNumbers)
            {
                var paramIDs = GetParameterIDs(num);
                DownloadOrder.AddRange(paramIDs);
            }
        }
    }
}

using System;
using System.IO;
using System.Text.Json;
using DriveManagerCtrl.Source.Snapshot;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Keeps the descriptor of the drive created last in a per-user file (JSON of its
    /// DriveDescriptorDto).
    /// </summary>
    internal static class RecentlyCreatedDriveManager
    {
        public static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                         "Dorrevia Drives", "DriveManagerCtrl", "RecentlyCreatedDrive.json");

        public static void Save(DriveDescriptor driveDescriptor)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(SnapshotBuilder.ToDescriptorDto(driveDescriptor)));
        }
    }
}

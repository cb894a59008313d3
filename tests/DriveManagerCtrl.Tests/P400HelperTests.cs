/*
 * Exercises P400 drives that rely on an external helper process. The tests cover building a drive
 * from the helper's answers, and the session that opens on the first value write and replays the
 * writes made locally before it existed. They also cover batched polled writes, cached option
 * combinations and each way creation can fail. Failures are steered through environment variables
 * set with Env for one using block. Private state is reached by reflection, so renaming
 * _localWrites or CombosCache breaks these tests. CreateError records what
 * Drive.DiagnosticCreateError receives, and LiveHelpers scans /proc to check that no helper child
 * outlives a failed creation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DriveManager.Ipc.Contract;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using DriveManagerCtrl.Source.Snapshot;
using Xunit;
using DriveType = DriveManagerCtrl.Source.DriveType;

namespace DriveManagerCtrl.Tests
{
    /// <summary>
    /// P400 drives through the stand-in helper process (stubs/DriveMgrHelper, beside DriveManagerCtrl.dll)
    /// and its sample drive: 412's maximum follows 413, 100 offers the choices 0, 1 and 3.
    /// </summary>
    [Collection("Helper")]
    public class P400HelperTests
    {
        /// <summary>
        /// Installed data is only in place while the descriptor is constructed; the drive is
        /// created later from the finished descriptor.
        /// </summary>
        private static DriveDescriptor Descriptor(string series = "PD12NA", string softwareVersion = "1.10", string databaseVersion = "4.10")
        {
            using (new InstalledData())
                return new DriveDescriptor(series, softwareVersion, databaseVersion, series + "_1K5_V400.pud",
                                           DriveDescriptor.NoOption, DriveDescriptor.NoOption, DriveDescriptor.NoOption);
        }

        private static P400Drive Create(DriveType driveType = DriveType.Startup)
        {
            return (P400Drive)Drive.CreateDrive(Descriptor(), driveType);
        }

        /// <summary>
        /// Without an index argument the lookup passes 0xFFFF; that is how these tests reach
        /// single-value parameters such as 341 and 412.
        /// </summary>
        private static IParameter Param(Drive drive, ushort number, ushort index = 0xFFFF)
        {
            return drive.GetParameter(new ParameterID(number, index));
        }

        /// <summary>
        /// Gives the display value of every id GetParameterIDs returns for the number, in that
        /// order, e.g. the three entries of 310.
        /// </summary>
        private static IEnumerable<string> Values(Drive drive, int number)
        {
            return drive.GetParameterIDs(number).Select(id => drive.GetParameter(id).Value);
        }

        [Fact]
        public void CreateDrive_BuildsParametersGroupsAndDownloadOrderFromTheHelper()
        {
            Drive drive = Drive.CreateDrive(Descriptor(), DriveType.Startup);

            Assert.IsType<P400Drive>(drive);
            Assert.Equal("Language", Param(drive, 1).Name);
            Assert.Equal("[0] English", Param(drive, 1).Value);
            Assert.Equal("Drive 1", Param(drive, 3).Value);
            Assert.Equal("000:00:00:000", Param(drive, 171).Value);
            Assert.Equal(new[] { "0.00", "25.00", "50.00" }, Values(drive, 310));
            Assert.Equal("3.00", Param(drive, 341).Value);
            Assert.Equal("00hex", Param(drive, 501).Value);
            Assert.Equal("0603hex", Param(drive, 1603).Value);
            Assert.True(Param(drive, 1603).IsReadOnly);
            // Top-level groups come in the helper's order; only the second level of group 1 is
            // checked.
            Assert.Equal(new[] { "0-** Operation / Display", "1-** Load and Motor", "3-** Reference / Ramps", "4-** Limits / Warnings", "5-** Digital In/Out", "16-** Data Readouts" },
                         drive.AllParametersGroup.SubGroups.Select(g => g.FullName));
            Assert.Equal(new[] { "1-0* General Settings", "1-7* Start Adjustments" },
                         drive.AllParametersGroup.SubGroups[1].SubGroups.Select(g => g.FullName));
            // The download sequence first, then the other numbers in ascending order.
            Assert.Equal(new[] { "001", "100", "413", "412", "341", "342", "310.0", "310.1", "310.2", "171", "003", "501", "1600", "1603", "1612" },
                         drive.DownloadOrder.Select(id => id.ToString()));

            // Another series and database must also build, and BothDrives.Create gives an Online
            // and a Startup drive from one descriptor.
            Assert.NotNull(Drive.CreateDrive(Descriptor("PD15NB", "1.00", "1.00"), DriveType.Startup));
            BothDrives both = BothDrives.Create(Descriptor("PD12NA", "1.20", "4.20"));
            Assert.Equal(DriveType.Online, both.GetOnlineDrive().DriveType);
            Assert.Equal(DriveType.Startup, both.GetStartupListDrive().DriveType);
        }

        [Fact]
        public void FirstValueWrite_OpensTheSessionAndReplaysTheLocalWrites()
        {
            P400Drive drive = Create();
            try
            {
                // No session yet: the polled write stays local and is queued.
                Assert.True(Param(drive, 413).ParamValue.SetPolledValue(1000));
                Assert.Equal("1000", Param(drive, 413).Value);
                // 412's maximum is still the local 1500, because the queued 413 write has not
                // reached the helper that computes the dependency.
                Assert.Equal("1500", Param(drive, 412).ParamValue.MaxValue);

                // Writing a value through the Value property is what opens the session, and the
                // queued 413 write is replayed on the way, so afterwards 412's maximum is the
                // helper's 1000.
                Param(drive, 341).Value = "5.00";

                Assert.Equal("5.00", Param(drive, 341).Value);
                // The helper's answer to the replayed 413 write.
                Assert.Equal("1000", Param(drive, 412).ParamValue.MaxValue);
            }
            finally
            {
                // Disposed in finally so the drive's session is released even when an assertion
                // fails.
                drive.Dispose();
            }
        }

        [Fact]
        public void PolledWriteQueuedDuringTheReplay_IsReplayedBeforeTheSessionIsPublished()
        {
            P400Drive drive = Create();
            try
            {
                Assert.True(Param(drive, 341).ParamValue.SetPolledValue(500));
                // The queue is read by reflection so the test can see the moment the replay takes
                // the pending writes.
                var queue = (ICollection)typeof(P400Drive).GetField("_localWrites", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(drive);
                // EnsureSession runs on its own thread because, with the helper answering 500 ms
                // late, it blocks while the test writes in between.
                var opening = new Thread(() => drive.EnsureSession());
                using (new Env("DRIVEMGR_STUB_DELAY_MS", "500"))
                {
                    opening.Start();
                    // The replay has taken the queue and waits for the helper's late answer.
                    Assert.True(SpinWait.SpinUntil(() => queue.Count == 0, 20000));
                }
                // This write lands after the queue was emptied but before EnsureSession returns;
                // it must still reach the helper, so once the thread has joined, 412's maximum is
                // 1000.
                Assert.True(Param(drive, 413).ParamValue.SetPolledValue(1000));
                opening.Join();

                // The helper's answer to the 413 write.
                Assert.Equal("1000", Param(drive, 412).ParamValue.MaxValue);
            }
            finally
            {
                drive.Dispose();
            }
        }

        [Fact]
        public void WriteValue_ReportsRefusedValuesAndAppliesTheAffectedBlocks()
        {
            P400Drive drive = Create();
            try
            {
                // The helper accepts 413 = 1000 and its answer also lowers 412's maximum to 1000.
                Assert.True(drive.WriteValue(413, 0, 1000));
                Assert.Equal("1000", Param(drive, 412).ParamValue.MaxValue);

                // 1200 is above that new maximum, so the write is refused and 412 stays 0; 2 is
                // not one of 100's choices 0, 1 and 3, so 100 stays at its first choice.
                Assert.False(drive.WriteValue(412, 0, 1200));
                Assert.Equal("0", Param(drive, 412).Value);
                Assert.False(drive.WriteValue(100, 0, 2));
                Assert.Equal("[0] Speed open loop", Param(drive, 100).Value);

                // The raw value -300 at index 2 shows as -3.00 with two decimals, while indexes 0
                // and 1 keep 0.00 and 25.00.
                Assert.True(drive.WriteValue(310, 2, -300));
                Assert.Equal(new[] { "0.00", "25.00", "-3.00" }, Values(drive, 310));
            }
            finally
            {
                drive.Dispose();
            }
        }

        [Fact]
        public void IsValidValue_AsksTheSessionAndFallsBackToTheLocalCheck()
        {
            P400Drive drive = Create();
            // Cast to DriveParameter to reach _dynProp, through which the validity check is asked
            // directly.
            var low = (DriveParameter)Param(drive, 412);
            HelperDriveSession session = drive.EnsureSession();
            // Behind the drive's back, so only the helper knows 412's new maximum.
            session.SetValue(new ParameterID(413), ValueDto.FromInt32(1000));

            // The session is open, and the helper knows the maximum is now 1000, so 1200 is
            // invalid (0).
            low._dynProp.IsValidValue(1, 0, 1200, out int bySession);
            drive.Dispose();
            // After Dispose the same call falls back to the local limits, where 412's maximum is
            // still 1500, so 1200 passes (1).
            low._dynProp.IsValidValue(1, 0, 1200, out int byLocalLimits);

            Assert.Equal(0, bySession);
            Assert.Equal(1, byLocalLimits);
        }

        [Fact]
        public void PolledBatch_IsSentAsOneRequestAtFlush()
        {
            P400Drive p400 = Create(DriveType.Online);
            IDrive drive = p400;
            var lines = new List<string>();
            Action<string> oldLogger = Wire.Logger;
            try
            {
                // The session is opened before the logger is attached, so only the batch's own
                // traffic is counted.
                p400.EnsureSession();
                // Locked because the logger may be called from other threads.
                Wire.Logger = line => { lock (lines) lines.Add(line); };

                // Between BeginPolledBatch and FlushPolledWrites the writes are held back, so 1600
                // still reads 0000hex until the flush.
                drive.BeginPolledBatch();
                Assert.True(Param(p400, 1600).ParamValue.SetPolledValue(0x0F));
                Assert.True(Param(p400, 413).ParamValue.SetPolledValue(1000));
                Assert.True(Param(p400, 310, 1).ParamValue.SetPolledValue(-2500));
                Assert.Equal("0000hex", Param(p400, 1600).Value);
                drive.FlushPolledWrites();

                // All three writes go out as a single IpcRequest line; afterwards 0x0F shows as
                // 000Fhex, 412 follows 413, and raw -2500 at 310.1 shows as -25.00.
                Assert.Single(lines, l => l.StartsWith("Write: IpcRequest", StringComparison.Ordinal));
                Assert.Equal("000Fhex", Param(p400, 1600).Value);
                Assert.Equal("1000", Param(p400, 412).ParamValue.MaxValue);
                Assert.Equal(new[] { "0.00", "-25.00", "50.00" }, Values(p400, 310));
            }
            finally
            {
                Wire.Logger = oldLogger;
                p400.Dispose();
            }
        }

        [Fact]
        public void OptionCombinations_AreAskedOncePerProgIdAndFailuresAreNotCached()
        {
            ((IDictionary)typeof(HelperDriveService).GetField("CombosCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

            // The result is one line per combination, with semicolon-separated slot and option
            // fields; the series is passed here with a hyphen.
            string text = Drive.GetValidOptionCombinations("PD-12NA", "4.10");
            Assert.Contains("A4;EtherCAT Interface;B4;Encoder Input;C0;Motion Control;RX;No Option", text.Split('\n'));
            Assert.DoesNotContain("EtherCAT", Drive.GetValidOptionCombinations("PD-15NB", "1.00"));

            // With the helper set to exit, the pair asked above is still answered from the cache,
            // while an unasked pair gives an empty string. That failure is not cached, so the same
            // request succeeds once the variable is gone.
            using (new Env("DRIVEMGR_STUB_EXIT", "1"))
            {
                Assert.Equal(text, Drive.GetValidOptionCombinations("PD-12NA", "4.10"));
                Assert.Equal("", Drive.GetValidOptionCombinations("PD-12NA", "4.20"));
            }
            Assert.Contains("Safe Stop Input", Drive.GetValidOptionCombinations("PD-12NA", "4.20"));
        }

        [Fact]
        public void Create_WithoutHelperFile_GivesNullAndTellsWhy()
        {
            // The helper is looked for beside DriveManagerCtrl.dll and through
            // DRIVEMGR_HELPER_EXE; renaming the file and clearing the variable leaves neither, and
            // finally puts the file back for later tests.
            string besideDll = Path.Combine(Path.GetDirectoryName(typeof(HelperDriveService).Assembly.Location), HelperDriveService.HelperExeName);
            bool moved = File.Exists(besideDll);
            if (moved) File.Move(besideDll, besideDll + ".away");
            try
            {
                using (new Env("DRIVEMGR_HELPER_EXE", null))
                    Assert.IsType<FileNotFoundException>(CreateError(Descriptor()));
            }
            finally
            {
                if (moved) File.Move(besideDll + ".away", besideDll);
            }
        }

        [Fact]
        public void Create_WithAHelperThatExitsBeforeConnecting_GivesNull()
        {
            using (new Env("DRIVEMGR_STUB_EXIT", "1"))
                Assert.Contains("exited before connecting", CreateError(Descriptor()).Message);
            Assert.Equal(0, LiveHelpers());
        }

        [Fact]
        public void Create_WhenTheHelperAnswersTooLate_GivesNullAndEndsTheHelper()
        {
            // The helper answers after 5000 ms while the timeout is 300 ms, so creation gives up,
            // and the helper it started must be ended as well.
            using (new Env("DRIVEMGR_STUB_DELAY_MS", "5000"))
            using (new Env("DRIVEMGR_HELPER_RESPONSE_TIMEOUT_MS", "300"))
                Assert.Contains("did not respond within timeout", CreateError(Descriptor()).Message);
            Assert.Equal(0, LiveHelpers());
        }

        [Fact]
        public void Create_OfASeriesTheHelperRefuses_GivesHelperLogicException()
        {
            // A series the helper refuses comes back as HelperLogicException rather than a
            // transport error, and no helper is left running.
            Assert.IsType<HelperLogicException>(CreateError(Descriptor("PD99ZZ", "1.00", "1.00")));
            Assert.Equal(0, LiveHelpers());
        }

        [Fact]
        public void CompareDrives_PassesForOneSnapshotAndNamesAMissingParameter()
        {
            DriveDescriptor descriptor = Descriptor();
            // One snapshot builds three drives; removing 501 from its list before the third makes
            // only that drive differ.
            DriveSnapshot snap = HelperDriveService.RequestSnapshot(descriptor, DriveType.Startup);
            Drive first = P400Drive.FromSnapshot(snap, descriptor, DriveType.Startup);
            Drive second = P400Drive.FromSnapshot(snap, descriptor, DriveType.Startup);
            snap.Parameters.RemoveAll(p => p.Id.Number == 501);
            Drive without501 = P400Drive.FromSnapshot(snap, descriptor, DriveType.Startup);

            var same = new SnapshotSelfCheck.Report();
            SnapshotSelfCheck.CompareDrives(first, second, same);
            var differing = new SnapshotSelfCheck.Report();
            SnapshotSelfCheck.CompareDrives(first, without501, differing);

            Assert.True(same.Passed, same.ToString());
            // Mismatches name the parameter as #number.index.
            Assert.Contains("Param missing in snapshot: #501.0", differing.Mismatches);
        }

        /// <summary>Creates the drive, expecting null, and returns what Drive.DiagnosticCreateError heard.</summary>
        private static Exception CreateError(DriveDescriptor descriptor)
        {
            Exception heard = null;
            Action<Exception> old = Drive.DiagnosticCreateError;
            // The hook is swapped for one that records the exception and restored in finally, so
            // other tests keep the previous hook.
            Drive.DiagnosticCreateError = ex => heard = ex;
            try
            {
                Assert.Null(Drive.CreateDrive(descriptor, DriveType.Startup));
            }
            finally
            {
                Drive.DiagnosticCreateError = old;
            }
            // A null drive with no reported error fails here.
            Assert.NotNull(heard);
            return heard;
        }

        /// <summary>Helper processes this test process started that still run (Linux /proc), after a grace period.</summary>
        private static int LiveHelpers()
        {
            int self = Process.GetCurrentProcess().Id;
            int count = 0;
            // Up to 20 scans 100 ms apart, so a helper is given about two seconds to exit before
            // it counts as live.
            for (int attempt = 0; attempt < 20; attempt++)
            {
                count = Directory.GetDirectories("/proc").Count(dir =>
                {
                    try
                    {
                        string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                        // The command name in stat may contain spaces or parentheses, so parsing
                        // starts after the last ')': the next field is the state and the one after
                        // it the parent id.
                        int parent = int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
                        return parent == self && File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(HelperDriveService.HelperExeName);
                    }
                    catch (Exception)
                    {
                        // Entries that are not processes, or that vanish mid-read, throw and are
                        // skipped.
                        return false;
                    }
                });
                if (count == 0) break;
                Thread.Sleep(100);
            }
            return count;
        }
    }
}

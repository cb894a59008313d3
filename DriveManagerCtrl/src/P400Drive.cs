using System;
using System.Collections.Generic;
using System.Linq;
using DriveManager.Ipc.Contract;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using DriveManagerCtrl.Source.P600Xml;
using DriveManagerCtrl.Source.Snapshot;
using static DriveManagerCtrl.Source.FileLogger;

namespace DriveManagerCtrl
{
    /// <summary>
    /// Drive built from a Helper snapshot (IPC contract).
    /// </summary>
    public sealed class P400Drive : Drive
    {
        // Live-write path: lazy HelperDriveSession + the optimistic-write workspace.
        // The session is opened on the first write, replays any queued local writes,
        // and gets routed through from then on.
        private HelperDriveSession? _session;
        /// <summary>
        /// Once set it is never cleared, so every later write for this drive's lifetime takes the
        /// local path.
        /// </summary>
        private bool _sessionFailed;                     // OpenSession failed once — stay local (no retry).
        private readonly object _sessionLock = new object();

        // Number → dyn-props map (one per param number, shared across its indices) so we can
        // attach the session + route affected dyn blocks on write.
        private readonly Dictionary<int, SnapshotDynamicProps> _dynByNumber = new Dictionary<int, SnapshotDynamicProps>();
        // Optimistic (pre-session) writes, replayed when the session opens.
        private readonly List<(IParameterID id, int raw)> _localWrites = new List<(IParameterID id, int raw)>();
        /// <summary>
        /// Separate from _sessionLock, so RecordLocalWrite never waits on a slow OpenSession.
        /// </summary>
        private readonly object _localWritesLock = new object();

        // Polled-write coalescing: during a refresh batch, writes are queued locally
        // (no IPC) and sent in ONE SetValues call at FlushPolledWrites. Only the
        // BeginPolledBatch..FlushPolledWrites window batches; other writes use the
        // immediate path.
        private bool _polledBatchActive;
        /// <summary>
        /// Guarded by _polledLock together with _polledBatchActive, so the flag check and the
        /// enqueue happen as one step.
        /// </summary>
        private readonly List<(IParameterID id, int raw)> _polledQueue = new List<(IParameterID id, int raw)>();
        private readonly object _polledLock = new object();

        internal P400Drive(Dictionary<IParameterID, IParameter> parameters) : base(parameters) { }

        public static Drive? Create(DriveDescriptor driveDescriptor, DriveType driveType, int driveId)
        {
            try
            {
                // driveId is unused; the snapshot request always passes 0.
                var snap = HelperDriveService.RequestSnapshot(driveDescriptor, driveType, 0);
                return FromSnapshot(snap, driveDescriptor, driveType);
            }
            catch (Exception ex)
            {
                Log.Error("[P400Drive] create failed: " + ex.Message);
                DiagnosticCreateError?.Invoke(ex);
                return null;
            }
        }

        public static string GetValidOptionCombinations(string baseDrive, string databaseVersion)
        {
            return HelperDriveService.GetValidCombinations(baseDrive, databaseVersion);
        }

        /// <summary>
        /// Builds a drive from an already-fetched snapshot without an attached session;
        /// the session is opened lazily on the first write.
        /// </summary>
        public static Drive? FromSnapshot(DriveSnapshot snap,
                                          DriveDescriptor descriptor, DriveType driveType)
        {
            return FromSnapshot(snap, descriptor, driveType, null);
        }

        /// <summary>Live variant: attaches the Helper session so SetValue writes go over IPC.</summary>
        public static Drive? FromSnapshot(DriveSnapshot snap,
                                          DriveDescriptor descriptor, DriveType driveType,
                                          HelperDriveSession? session)
        {
            var parameters = new Dictionary<IParameterID, IParameter>(new ParameterIDEqualityComparer());
            var drive = new P400Drive(parameters) { DriveDescriptor = descriptor };
            drive.DriveType = driveType;
            // May be null. EnsureSession then opens it on the first write.
            drive._session = session;

            foreach (var p in snap.Parameters)
            {
                var staticProps = new SnapshotStaticProps(p.Static);
                var dynProps = new SnapshotDynamicProps(p.Dynamic);
                // One dyn-props object per parameter number, shared by all its indices. If a
                // number repeats, the last entry wins in this map, while its parameters keep the
                // props they were built with.
                drive._dynByNumber[p.Id.Number] = dynProps;
                if (session != null)
                    dynProps.AttachSession(session, p.Id.Number);

                if (p.IsScalar)
                {
                    // Scalars use index 65535, the same "no index" value the grouping code looks
                    // up first.
                    var id = new ParameterID(p.Id.Number, 65535);
                    var param = drive.BuildParameter(id, staticProps, dynProps, p.IsWritable);
                    // The first entry for an id wins. Duplicates are skipped so Add can't throw.
                    if (!parameters.ContainsKey(id)) parameters.Add(id, param);
                }
                else
                {
                    // Insert ONLY the indices Helper marked present.
                    foreach (var idx in p.PresentIndices)
                    {
                        var id = new ParameterID(p.Id.Number, (ushort)idx);
                        var param = drive.BuildParameter(id, staticProps, dynProps, p.IsWritable);
                        if (!parameters.ContainsKey(id)) parameters.Add(id, param);
                    }
                }
            }

            drive.CreateSnapshotDriveGroups(snap);
            drive.CreateSnapshotDownloadOrder(snap);
            return drive;
        }

        private DriveParameter BuildParameter(ParameterID id,
                                              SnapshotStaticProps staticProps, SnapshotDynamicProps dynProps,
                                              bool isWritable)
        {
            var storage = new SnapshotParamStorage(this, id.Number, dynProps);
            return new DriveParameter(this, id,
                staticProps, dynProps,
                isWritable, storage);
        }

        /// <summary>
        /// Lazily opens the Helper session. Failures are logged and swallowed so writes
        /// fall back to the local optimistic path rather than throwing while the user edits.
        /// Returns null if the session can't open; until it does, writes stay local.
        /// </summary>
        internal HelperDriveSession? EnsureSession()
        {
            var s = _session;
            if (s != null) return s;
            lock (_sessionLock)
            {
                // Checked again under the lock so two threads racing past the unlocked check open
                // only one session.
                if (_session != null) return _session;
                if (_sessionFailed) return null;

                HelperDriveSession newSession;
                List<(IParameterID id, int raw)>? queued;
                try
                {
                    newSession = HelperDriveService.OpenSession(DriveDescriptor, DriveType, 0);
                }
                catch (Exception ex)
                {
                    Log.Error("[P400Drive] lazy OpenSession failed (staying local): " + ex.Message);
                    _sessionFailed = true;
                    return null;
                }

                // Attach every dyn-props to the session BEFORE flushing the queue, so the
                // queued writes' affected dyn blocks route back through the session from now on.
                foreach (var kv in _dynByNumber)
                    kv.Value.AttachSession(newSession, (ushort)kv.Key);

                // Snapshot the queue under its own lock. Copy inside the lock so concurrent
                // RecordLocalWrite calls can't clear it while we're iterating. Writes queued
                // during a replay are replayed by the next pass.
                while (true)
                {
                    lock (_localWritesLock)
                    {
                        // Cleared even if the replay below fails. Queued writes are then dropped, not
                        // retried.
                        queued = _localWrites.Count > 0 ? new List<(IParameterID, int)>(_localWrites) : null;
                        _localWrites.Clear();
                        // Published only once nothing is left to replay, and under the queue's
                        // lock, so other threads never see a session whose queued writes are still
                        // unsent, and no write is queued after the last pass.
                        if (queued == null)
                        {
                            _session = newSession;
                            return _session;
                        }
                    }
                    try
                    {
                        // SetValues (one batch over the IPC wire) instead of one SetValue
                        // round-trip per queued param.
                        var r = newSession.SetValues(queued, setup: 1);
                        ApplyAffected(r.Affected);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn("[P400Drive] replay of local writes failed: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Record an optimistic write (pre-session) to be replayed when the session opens. False
        /// when the session was published meanwhile: the write then has to go through it.
        /// </summary>
        internal bool RecordLocalWrite(IParameterID id, int raw)
        {
            lock (_localWritesLock)
            {
                if (_session != null) return false;
                _localWrites.Add((id, raw));
                return true;
            }
        }

        /// <summary>
        /// Routed write entry point used by SnapshotParamStorage. Without a session the write is
        /// applied locally and queued; otherwise it returns the drive's result flag, or false on
        /// an RPC failure.
        /// </summary>
        internal bool WriteValue(ushort number, int index, object value)
        {
            int raw;
            // A value that won't convert is written as 0 rather than throwing.
            try { raw = Convert.ToInt32(value); } catch { raw = 0; }
            var id = new ParameterID(number, (ushort)index);

            var s = EnsureSession();
            if (s == null)
            {
                // Session not (yet) available: apply as an optimistic local change and queue it
                // for replay.
                if (_dynByNumber.TryGetValue(number, out var dyn))
                {
                    // Applied to the local dyn props first so the UI shows the new value right
                    // away. The return code is ignored.
                    dyn.SetCurrentValue(setup: 1, index: index, value: raw, retVal: out _);
                }
                RecordLocalWrite(id, raw);
                // A local write always reports success.
                return true;
            }

            try
            {
                var r = s.SetValue(id, ValueDto.FromInt32(raw), setup: 1);
                ApplyAffected(r.Affected);
                // A zero RetVal from the drive is reported as failure.
                return r.RetVal != 0;
            }
            catch (Exception ex)
            {
                Log.Warn("[P400Drive] WriteValue failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>Apply affected-parameter refreshes (dynamic blocks) returned by a write.</summary>
        internal void ApplyAffected(List<AffectedParamDto>? affected)
        {
            if (affected == null) return;
            foreach (var a in affected)
            {
                if (a?.Id == null) continue;
                if (_dynByNumber.TryGetValue(a.Id.Number, out var dyn))
                    dyn.ApplyRefresh(a.Dynamic);
            }
        }

        // ---- Polled-write coalescing (see fields above) ----

        public override void BeginPolledBatch()
        {
            lock (_polledLock)
            {
                _polledBatchActive = true;
                _polledQueue.Clear();
            }
        }

        /// <summary>
        /// Unlike WriteValue, this never opens a session. With no session yet it always falls back
        /// to the local queue.
        /// </summary>
        public override bool HandlePolledWrite(IParameterID paramID, int rawValue)
        {
            var s = _session;
            if (s != null)
            {
                bool batching;
                lock (_polledLock)
                {
                    batching = _polledBatchActive;
                    if (batching) _polledQueue.Add((paramID, rawValue));
                }
                // Queued writes are only sent by FlushPolledWrites; until then they neither reach
                // the drive nor update dyn props.
                if (batching) return true;       // sent together at flush
                try
                {
                    var r = s.SetValue(paramID, ValueDto.FromInt32(rawValue), setup: 1);
                    ApplyAffected(r.Affected);
                }
                catch (Exception ex)
                {
                    Log.Warn("[P400Drive] polled SetValue failed: " + ex.Message);
                }
                // Reports true even when the IPC write threw, so polled writes never surface
                // failure to the caller.
                return true;
            }

            // No session (optimistic local mode).
            if (_dynByNumber.TryGetValue(paramID.Number, out var dyn))
            {
                dyn.SetCurrentValue(setup: 1, index: paramID.Index, value: rawValue, retVal: out _);
            }
            if (!RecordLocalWrite(paramID, rawValue)) return HandlePolledWrite(paramID, rawValue);
            return true;
        }

        /// <summary>
        /// Clears the batch flag even when the queue is empty, so later writes go straight out.
        /// </summary>
        public override void FlushPolledWrites()
        {
            List<(IParameterID id, int raw)> batch;
            lock (_polledLock)
            {
                _polledBatchActive = false;
                if (_polledQueue.Count == 0) return;
                batch = new List<(IParameterID id, int raw)>(_polledQueue);
                _polledQueue.Clear();
            }
            var s = _session;
            // If the session was disposed between queueing and flushing, the batch is discarded.
            if (s == null) return;          // no session → nothing to send
            try
            {
                var r = s.SetValues(batch, setup: 1);
                ApplyAffected(r.Affected);
            }
            catch (Exception ex)
            {
                Log.Warn("[P400Drive] FlushPolledWrites failed: " + ex.Message);
            }
        }

        public override void Dispose()
        {
            var s = _session;
            // Cleared before Dispose so concurrent writers see no session. _sessionFailed stays
            // false, so a later write may open a new session.
            _session = null;
            if (s != null)
            {
                try { s.Dispose(); } catch { /* best effort */ }
            }
        }

        // Group-building mirrors P600Drive.CreateXmlDriveGroups but reads the
        // snapshot's raw groups + download sequence.
        private void CreateSnapshotDriveGroups(DriveSnapshot snap)
        {
            // The first raw group is the root. Its first non-empty child becomes a top-level group
            // in its own right; other groups keep their children as subgroups.
            AllParametersGroup = new DriveGroup() { FullName = "All Parameters" };
            int majorGroupId = 0;
            string rootName = "";
            bool first = true;

            foreach (var majorGroup in snap.RawGroups)
            {
                string groupName = majorGroup.Name ?? string.Empty;
                if (first) { rootName = groupName; first = false; }

                var groupInstance = new DriveGroup { Name = groupName, GroupType = DriveGroup.Type.Group };

                // Any later group sharing the root's name is also handled as a root.
                if (groupName == rootName)
                {
                    var childGroup = new DriveGroup();
                    CreateSnapshotChildGroups(majorGroup, ref majorGroupId, ref childGroup);
                    // A group is kept only if its first subgroup has parameters. Empty subgroups
                    // were already dropped, so this means "has any subgroup".
                    if (childGroup.SubGroups.Count != 0 &&
                        childGroup.SubGroups.ElementAt(0).Parameters.Count != 0)
                    {
                        groupInstance = (DriveGroup)childGroup.SubGroups.ElementAt(0);
                        groupInstance.GroupId = (ushort)majorGroupId;
                        groupInstance.FullName = majorGroupId.ToString() + "-** " + groupInstance.Name;
                        AllParametersGroup.SubGroups.Add(groupInstance);
                    }
                }
                else
                {
                    CreateSnapshotChildGroups(majorGroup, ref majorGroupId, ref groupInstance);
                    if (groupInstance.SubGroups.Count != 0 &&
                        groupInstance.SubGroups.ElementAt(0).Parameters.Count != 0)
                    {
                        groupInstance.GroupId = (ushort)majorGroupId;
                        groupInstance.GenerateGroupFullName(groupInstance.Name, groupInstance.GroupId);
                        AllParametersGroup.SubGroups.Add(groupInstance);
                    }
                }
            }

            // Final order is by numeric group id, not the order groups appear in the snapshot.
            AllParametersGroup.SubGroups.Sort((x, y) => x.GroupId.CompareTo(y.GroupId));
        }

        private void CreateSnapshotChildGroups(RawGroupNodeDto majorGroup,
                                               ref int majorGroupId, ref DriveGroup groupInstance)
        {
            // Replaces any existing subgroups, so the passed instance is rebuilt from scratch.
            groupInstance.SubGroups = new List<IGroup>();
            foreach (var childGroup in majorGroup.ChildGroups)
            {
                var subGroup = new DriveGroup();
                GetSnapshotGroupParameters(childGroup, subGroup);
                subGroup.Name = childGroup.Name ?? string.Empty;
                subGroup.GroupType = DriveGroup.Type.SubGroup;
                if (subGroup.Parameters.Count != 0)
                {
                    groupInstance.SubGroups.Add(subGroup);
                    // Advances majorGroupId for the group as it gains subgroups. The call after
                    // the loop runs even when no subgroup was added.
                    GetMajorGroupId(ref majorGroupId, groupInstance);
                    subGroup.GroupId = (ushort)GetMinorGroupId(groupInstance);
                    subGroup.GenerateGroupFullName(subGroup.Name, (ushort)majorGroupId, subGroup.GroupId);
                }
            }
            GetMajorGroupId(ref majorGroupId, groupInstance);
        }

        // Only parameters present in the drive are added to the group.
        private void GetSnapshotGroupParameters(RawGroupNodeDto node, DriveGroup group)
        {
            foreach (int num in node.ParameterNumbers)
            {
                var id = new ParameterID((ushort)num, 65535);
                // The scalar form is tried first. If found, its indices are not probed.
                if (Parameters.ContainsKey(id))
                {
                    var p = GetParameter(id);
                    if (p != null && !group.Parameters.Contains(p))
                        group.Parameters.Add(p);
                    continue;
                }
                // Indices are probed from 0 until the first missing one or a repeat, so a gap
                // hides every later index; at most 255 (0–254) are taken.
                for (ushort i = 0; i < 255; i++)
                {
                    id = new ParameterID((ushort)num, i);
                    var p = GetParameter(id);
                    if (p == null || group.Parameters.Contains(p)) break;
                    group.Parameters.Add(p);
                }
            }
        }

        private void CreateSnapshotDownloadOrder(DriveSnapshot snap)
        {
            var all = GetAllParameterNumbers();
            foreach (int num in snap.DownloadSequence)
            {
                var ids = GetParameterIDs(num);
                // Parameter 156 goes in twice: first its indices except the first one in reverse,
                // then the full list in order. With ids [a,b,c] the order is c,b,a,b,c. This
                // assumes 156 has at least one id; with none, RemoveAt(0) throws.
                if (num == 156)
                {
                    var reversed = GetParameterIDs(num);
                    reversed.RemoveAt(0);
                    reversed.Reverse();
                    DownloadOrder.AddRange(reversed);
                }
                DownloadOrder.AddRange(ids);
                all.Remove(num);
            }
            // Numbers not in the download sequence follow, in the order GetAllParameterNumbers
            // returns them.
            foreach (int num in all)
            {
                var ids = GetParameterIDs(num);
                DownloadOrder.AddRange(ids);
            }
        }
    }
}

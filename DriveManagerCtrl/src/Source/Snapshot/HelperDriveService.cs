using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using DriveManager.Ipc.Contract;

namespace DriveManagerCtrl.Source.Snapshot
{
    /// <summary>
    /// Drives the DriveMgrHelper child process. All paramdll work lives in that helper; this class only
    /// marshals IPC requests and responses.
    /// </summary>
    public static class HelperDriveService
    {
        /// <summary>
        /// File name looked up next to the plugin assembly when DRIVEMGR_HELPER_EXE does not point
        /// to an existing file.
        /// </summary>
        public const string HelperExeName = "DriveMgrHelper.exe";

        // Bounded timeouts so a wedged native paramdll call can't hang the add-drive path forever.
        internal const int ConnectTimeoutMs = 15000;
        /// <summary>
        /// Used when the environment override is unset, unparsable, zero or negative.
        /// </summary>
        internal const int DefaultResponseTimeoutMs = 30000;

        /// <summary>Response read timeout, overridable via DRIVEMGR_HELPER_RESPONSE_TIMEOUT_MS.</summary>
        internal static int ResponseTimeoutMs
        {
            get
            {
                // Read on every access, so changing the variable affects the next request without
                // a restart.
                var v = Environment.GetEnvironmentVariable("DRIVEMGR_HELPER_RESPONSE_TIMEOUT_MS");
                return (int.TryParse(v, out var m) && m > 0) ? m : DefaultResponseTimeoutMs;
            }
        }

        private static readonly object HookGate = new object();
        private static readonly object RegistryGate = new object();
        /// <summary>
        /// Connections created but not yet cleaned up; Shutdown tears down whatever is still here.
        /// </summary>
        private static readonly HashSet<HelperConnection> Live = new HashSet<HelperConnection>();
        private static bool _exitHookInstalled;

        // Per-process cache of GetValidCombinations replies, keyed by ProgID.
        // A broker exception returns early and is never cached.
        private static readonly object CombosCacheGate = new object();
        /// <summary>
        /// Keys are compared case-insensitively, so ProgIDs differing only in case share one entry.
        /// </summary>
        private static readonly Dictionary<string, string> CombosCache =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Resolve helper from $DRIVEMGR_HELPER_EXE if that file exists, else next to the plugin dll.</summary>
        public static string ResolveHelperPath()
        {
            var env = Environment.GetEnvironmentVariable("DRIVEMGR_HELPER_EXE");
            if (!string.IsNullOrEmpty(env) && File.Exists(env)) return env;

            // Location can be empty for single-file hosts; the base directory is then used
            // instead.
            var asmDir = Path.GetDirectoryName(typeof(HelperDriveService).Assembly.Location) ?? AppContext.BaseDirectory;
            return Path.Combine(asmDir, HelperExeName);
        }

        /// <summary>One transient broker call: spawn helper, create drive, read snapshot, then clean shutdown.</summary>
        public static DriveSnapshot RequestSnapshot(DriveDescriptor descriptor, DriveType driveType, int languageId = 0)
        {
            var request = CreateDriveRequestFor(descriptor, driveType, languageId);

            // The connection is registered as live before Open, so Shutdown can reap it even if
            // Open or Send hangs.
            var conn = NewConnection();
            try
            {
                conn.Open();
                var response = conn.Send(request);
                if (!response.Ok)
                    throw new HelperLogicException("Helper failed to create drive: " + (response.Error ?? "unknown error"));
                if (response.Snapshot == null)
                    throw new InvalidOperationException("Helper returned no snapshot.");
                return response.Snapshot;
            }
            finally
            {
                // Runs on success and failure alike, so each snapshot request spawns and ends its
                // own helper.
                conn.CleanShutdown();
                Unregister(conn);
            }
        }

        /// <summary>Open a helper session (create drive, keep helper alive until the session is disposed).</summary>
        public static HelperDriveSession OpenSession(DriveDescriptor descriptor, DriveType driveType, int languageId = 0)
        {
            var request = CreateDriveRequestFor(descriptor, driveType, languageId);

            var conn = NewConnection();
            try
            {
                conn.Open();
                var response = conn.Send(request);
                if (!response.Ok)
                    throw new HelperLogicException("Helper failed to create drive: " + (response.Error ?? "unknown error"));
                if (response.Snapshot == null)
                    throw new InvalidOperationException("Helper returned no snapshot.");

                // On success the connection stays registered and owned by the session; only
                // Dispose or a broken send releases it.
                return new HelperDriveSession(response.Snapshot, conn);
            }
            catch
            {
                // On any failure the helper is shut down here because no session exists to own it.
                conn.CleanShutdown();
                Unregister(conn);
                throw;
            }
        }

        private static IpcRequest CreateDriveRequestFor(DriveDescriptor descriptor, DriveType driveType, int languageId)
        {
            return new IpcRequest
            {
                Op = IpcOp.CreateDrive,
                CreateDrive = new CreateDriveRequest
                {
                    Descriptor = SnapshotBuilder.ToDescriptorDto(descriptor),
                    DriveType = (int)driveType,
                    LanguageId = languageId
                }
            };
        }

        /// <summary>Broker GetValidCombinations via IPC.</summary>
        public static string GetValidCombinations(string baseDrive, string databaseVersion)
        {
            // Example: base drive "FC-302" and version "8.1" give "ParameterDLL.FC302.81". Null
            // inputs become empty parts.
            var progId = "ParameterDLL." + (baseDrive ?? string.Empty).Replace("-", "")
                                         + "." + (databaseVersion ?? string.Empty).Replace(".", "");

            // Cache hit -> return the recorded result without any IPC.
            lock (CombosCacheGate)
            {
                if (CombosCache.TryGetValue(progId, out var cached))
                    return cached;
            }

            var request = new IpcRequest
            {
                Op = IpcOp.GetValidCombinations,
                GetValidCombinations = new GetValidCombinationsRequest { ProgId = progId }
            };

            // Stays empty when the helper answers Ok == false, and that empty result is still
            // cached below.
            string combos = "";
            var conn = NewConnection();
            try
            {
                conn.Open();
                var response = conn.Send(request);
                if (response.Ok)
                    combos = response.ValidCombinations ?? "";
                else
                    FileLogger.Log.Warn("Helper broker: GetValidCombinations failed: " + (response.Error ?? "unknown error"));
            }
            catch (Exception ex)
            {
                // Broker failure: degrade visibly (empty menu) rather than hard-failing Add Drive.
                FileLogger.Log.Warn("Helper broker: GetValidCombinations error (returning empty): " + ex.Message);
                // Returns before the cache write, so the next call retries the helper.
                return "";
            }
            finally
            {
                conn.CleanShutdown();
                Unregister(conn);
            }

            lock (CombosCacheGate)
            {
                // Concurrent misses for the same ProgID can each call the helper; the last
                // writer's result is kept.
                CombosCache[progId] = combos;
            }
            return combos;
        }

        /// <summary>Idempotent best-effort teardown of all live helpers, safe from the ProcessExit hook.</summary>
        public static void Shutdown()
        {
            // The registry is copied and cleared under the lock, then torn down outside it, so
            // teardown cannot block NewConnection or Unregister.
            HelperConnection[] snapshot;
            lock (RegistryGate)
            {
                snapshot = new HelperConnection[Live.Count];
                Live.CopyTo(snapshot);
                Live.Clear();
            }

            foreach (var hc in snapshot)
            {
                // Each teardown is isolated so one failing helper does not stop the others from
                // being killed.
                try { hc.Teardown(); } catch { }
            }
        }

        internal static HelperConnection NewConnection()
        {
            // Done on first connection, so the exit hook and wire logger exist before any helper
            // is spawned.
            InstallExitHookOnce();
            var hc = new HelperConnection();
            lock (RegistryGate) { Live.Add(hc); }
            return hc;
        }

        internal static void Unregister(HelperConnection conn)
        {
            lock (RegistryGate) { Live.Remove(conn); }
        }

        private static void InstallExitHookOnce()
        {
            lock (HookGate)
            {
                if (_exitHookInstalled) return;
                // Set before the hook is attached, so a failed registration is not retried.
                _exitHookInstalled = true;

                // Route every wire trace line through FileLogger.
                Wire.Logger = s => { try { FileLogger.Log.Info("[wire] " + s); } catch { } };

                try
                {
                    // Lets helpers still in the registry be killed when the host process exits
                    // without calling Shutdown.
                    AppDomain.CurrentDomain.ProcessExit += (_, _) => { try { Shutdown(); } catch { } };
                }
                catch
                {
                    // ProcessExit may not register in some hosts; rely on explicit Shutdown / cleanup.
                }
            }
        }
    }

    /// <summary>
    /// Failure when the helper answered but the paramdll operation itself reported failure. Distinct from a
    /// broker/infrastructure failure (pipe/process died) so a rejected operation is not mistaken for a lost helper.
    /// </summary>
    public sealed class HelperLogicException : Exception
    {
        public HelperLogicException(string message) : base(message)
        {
        }
    }

    /// <summary>One helper session = one helper process, reused until disposed.</summary>
    public sealed class HelperDriveSession : IDisposable
    {
        private readonly HelperConnection _conn;
        private bool _disposed;

        public DriveSnapshot Snapshot { get; }
        /// <summary>
        /// Every session request carries this handle so the helper can address the drive created at
        /// open.
        /// </summary>
        public string DriveHandle => Snapshot.DriveHandle;

        internal HelperDriveSession(DriveSnapshot snapshot, HelperConnection conn)
        {
            Snapshot = snapshot;
            _conn = conn;
        }

        public SetValueResult SetValue(DriveManagerCtrl.Interfaces.IParameterID id, ValueDto value, int setup = 1)
        {
            var req = new SetValueRequest
            {
                DriveHandle = DriveHandle,
                Id = new ParamIdDto { Number = id.Number, Index = (ushort)id.Index },
                Setup = setup,
                Value = value ?? ValueDto.Null
            };
            // A rejected value raises HelperLogicException; a dead helper (pipe/process fault) throws IOException instead.
            var resp = SendChecked(new IpcRequest { Op = IpcOp.SetValue, SetValue = req });
            // A missing result part is replaced by an empty result rather than null.
            return resp.SetValue ?? new SetValueResult();
        }

        // Sends many SetValue items in a single request; an empty batch sends nothing.
        public SetValueResult SetValues(IEnumerable<(DriveManagerCtrl.Interfaces.IParameterID id, int value)> items, int setup = 1)
        {
            var req = new SetValuesRequest { DriveHandle = DriveHandle };
            foreach (var (id, value) in items)
            {
                req.Items.Add(new SetValueItem
                {
                    Id = new ParamIdDto { Number = id.Number, Index = (ushort)id.Index },
                    Setup = setup,
                    Value = ValueDto.FromInt32(value)
                });
            }
            // Checked after building, so an empty batch returns without touching the helper or a
            // disposed session.
            if (req.Items.Count == 0)
                return new SetValueResult();
            var resp = SendChecked(new IpcRequest { Op = IpcOp.SetValues, SetValues = req });
            return resp.SetValue ?? new SetValueResult();
        }

        public bool IsValidValue(DriveManagerCtrl.Interfaces.IParameterID id, int value, int setup = 1)
        {
            return IsValidValue(id.Number, (ushort)id.Index, value, setup);
        }

        internal bool IsValidValue(ushort number, ushort index, int value, int setup = 1)
        {
            var req = new IsValidValueRequest
            {
                DriveHandle = DriveHandle,
                Id = new ParamIdDto { Number = number, Index = index },
                Setup = setup,
                Value = value
            };
            var resp = SendChecked(new IpcRequest { Op = IpcOp.IsValidValue, IsValidValue = req });
            return resp.IsValid;
        }

        public RefreshDynamicResult Refresh(IEnumerable<DriveManagerCtrl.Interfaces.IParameterID> ids = null)
        {
            var req = new RefreshDynamicRequest { DriveHandle = DriveHandle };
            if (ids != null)
            {
                foreach (var id in ids)
                    req.Ids.Add(new ParamIdDto { Number = id.Number, Index = (ushort)id.Index });
            }
            var resp = SendChecked(new IpcRequest { Op = IpcOp.RefreshDynamic, RefreshDynamic = req });
            return resp.RefreshDynamic ?? new RefreshDynamicResult();
        }

        /// <summary>Send an op and check its response. A response with Ok == false surfaces as a distinct
        /// HelperLogicException; pipe/process faults from HelperConnection.Send propagate unchanged and mark
        /// the session dead.</summary>
        private IpcResponse SendChecked(IpcRequest request)
        {
            // Also true after a pipe or process fault, so a broken session fails fast on later
            // calls.
            if (_disposed)
                throw new ObjectDisposedException(nameof(HelperDriveSession));

            IpcResponse resp;
            try
            {
                resp = _conn.Send(request);
            }
            catch
            {
                // Broker/infrastructure failure (helper died, pipe hiccup) — NOT a paramdll logic failure.
                // Mark the session dead without a clean shutdown and reap the connection from the live registry.
                _disposed = true;
                // No clean shutdown is tried here; the connection has already torn itself down on
                // the fault path.
                HelperDriveService.Unregister(_conn);
                throw;
            }

            if (!resp.Ok)
                throw new HelperLogicException($"Helper rejected {request.Op}: {resp.Error ?? "unknown error"}");

            return resp;
        }

        public void Dispose()
        {
            // Dispose after a fault or a second Dispose does nothing.
            if (_disposed)
                return;
            _disposed = true;

            try
            {
                _conn.CleanShutdown();
            }
            finally
            {
                // Unregistered even if CleanShutdown throws, so the live registry never keeps a
                // disposed connection.
                HelperDriveService.Unregister(_conn);
            }
        }
    }
}

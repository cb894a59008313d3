using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Text;
using System.Threading;
using DriveManager.Ipc.Contract;

namespace DriveManagerCtrl.Source.Snapshot
{
    /// <summary>
    /// Helper process lifecycle: one-time spawn, named pipe connection, request/response exchange
    /// and bounded connect/response timeouts.
    /// </summary>
    internal sealed class HelperConnection
    {
        /// <summary>
        /// Upper bound on waiting for the helper to exit after Dispose is sent, before it is
        /// killed.
        /// </summary>
        private const int CleanShutdownTimeoutMs = 3000;

        /// <summary>
        /// One lock for spawn, send and shutdown, so a request and a teardown never use the pipe at
        /// once.
        /// </summary>
        private readonly object _lock = new object();
        private readonly StringBuilder _stderr = new StringBuilder();
        private Process _helper;
        private NamedPipeServerStream _pipe;

        /// <summary>One-time spawn (create-drive case).</summary>
        public void Open()
        {
            // Serialize the whole use; helpers are transient, no connection reuse.
            lock (_lock)
            {
                Dbg("open; fresh spawn...");
                SpawnAndConnectLocked();
            }
        }

        public IpcResponse Send(IpcRequest request)
        {
            lock (_lock)
            {
                return SendLocked(request);
            }
        }

        public void CleanShutdown()
        {
            lock (_lock)
            {
                CleanShutdownLocked();
            }
        }

        public void Teardown()
        {
            lock (_lock)
            {
                TeardownLocked();
            }
        }

        private void CleanShutdownLocked()
        {
            // Fields are copied first because TeardownLocked clears them at the end.
            var helper = _helper;
            var pipe = _pipe;

            if (pipe != null)
            {
                try
                {
                    if (pipe.IsConnected)
                    {
                        // Asks the helper to release its drive and exit on its own before any
                        // kill.
                        Wire.Write(pipe, new IpcRequest { Op = IpcOp.Dispose });
                        Dbg("clean shutdown: Dispose sent");
                    }
                }
                catch
                {
                    // Helper may have already exited; ignore.
                }
            }

            if (helper != null)
            {
                try
                {
                    if (!helper.HasExited)
                        helper.WaitForExit(CleanShutdownTimeoutMs);
                }
                catch
                {
                    // Best-effort.
                }
            }

            // Always runs, so a helper that ignored Dispose or overran the wait is killed and its
            // handles released.
            TeardownLocked();
        }

        private void SpawnAndConnectLocked()
        {
            var helperPath = HelperDriveService.ResolveHelperPath();
            if (!File.Exists(helperPath))
                throw new FileNotFoundException($"DriveManager helper not found at '{helperPath}'.", helperPath);

            // Unique pipe name per spawn.
            var pipeName = "DriveMgr_" + Guid.NewGuid().ToString("N");
            var pipeOptions = PipeOptions.Asynchronous;

            var server = new NamedPipeServerStream(
                pipeName,
                PipeDirection.InOut,
                1,
                PipeTransmissionMode.Byte,
                pipeOptions,
                inBufferSize: 65536,
                outBufferSize: 65536);

            Process helper = null;
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName = helperPath,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Path.GetDirectoryName(helperPath) ?? AppContext.BaseDirectory
                };

                // The pipe name must be the helper's first argument and the log path its second.
                psi.ArgumentList.Add(pipeName);

                // Pass the host's log file path so helper logs land in the same file as the host's.
                var hostLogPath = FileLogger.GetTempFilePath(Assembly.GetExecutingAssembly().GetName().Name ?? "DriveManagerCtrl");
                psi.ArgumentList.Add(hostLogPath);

                // Diagnostics: pipe name, helper path, working directory and launch arguments.
                var launchArgs = string.Join(" ", psi.ArgumentList);
                FileLogger.Log.Info($"Helper broker: pipe SERVER created (pipe={pipeName}); launching helper exe='{helperPath}' " +
                    $"workingDir='{psi.WorkingDirectory}' args=[{launchArgs}]");

                lock (_stderr)
                {
                    // Cleared before start so StderrTail reports only this helper's output.
                    _stderr.Clear();
                }

                helper = Process.Start(psi);
                if (helper == null)
                    throw new InvalidOperationException("Failed to start DriveManager helper process.");

                helper.ErrorDataReceived += (_, e) =>
                {
                    if (e.Data != null)
                    {
                        lock (_stderr)
                        {
                            _stderr.AppendLine(e.Data);
                        }
                    }
                };

                // Stdout is read and discarded so the helper cannot block on a full output pipe.
                helper.OutputDataReceived += (_, e) =>
                {
                    // Drained only — never echoed to the host's stdout.
                };

                // Reading starts after the handlers are attached so no early lines are missed.
                helper.BeginErrorReadLine();
                helper.BeginOutputReadLine();

                WaitForHelperConnection(server, helper);
            }
            catch
            {
                // On any failure both the pipe and a started helper are released so nothing is
                // left half-open.
                try
                {
                    server.Dispose();
                }
                catch
                {
                }

                if (helper != null)
                {
                    TryKill(helper);
                    try
                    {
                        helper.Dispose();
                    }
                    catch
                    {
                    }
                }

                throw;
            }

            // Fields are set only after the helper has connected, so SendLocked never sees a
            // half-built connection.
            _helper = helper;
            _pipe = server;
            FileLogger.Log.Info($"Helper broker: helper connected (pid={SafePid(helper)}, pipe={pipeName}).");
        }

        private void WaitForHelperConnection(NamedPipeServerStream server, Process helper)
        {
            try
            {
                helper.EnableRaisingEvents = true;
            }
            catch
            {
                // Not all scenarios allow EnableRaisingEvents; exit is also polled while waiting.
            }

            try
            {
                // Bounded wait; timeout aborts the pipe -> TimeoutException.
                RunBlockingPipeOp("WaitForConnection", HelperDriveService.ConnectTimeoutMs, server, helper, () =>
                {
                    server.WaitForConnection();
                    return true;
                });
            }
            catch (Exception ex) when (ex is TimeoutException || ex is OperationCanceledException
                                        || ex is IOException || ex is ObjectDisposedException)
            {
                bool exited = false;
                try
                {
                    // Tells a helper that crashed on startup apart from one that is merely slow.
                    exited = helper.HasExited;                // helper died before connecting (e.g. missing dependency)
                }
                catch
                {
                    // Can't observe; fall through to timeout.
                }

                var reason = exited
                    ? "helper process exited before connecting (failed to start — check dependencies)"
                    : "helper did not connect to the pipe within timeout";
                throw new IOException("Out-of-process drive operation failed: " + reason + StderrTail(), ex);
            }
        }

        private IpcResponse SendLocked(IpcRequest request)
        {
            // Also hit after a fault or shutdown, because TeardownLocked clears both fields.
            if (_pipe == null || _helper == null)
                throw new ObjectDisposedException(nameof(HelperConnection),
                    "Out-of-process drive operation failed: the helper connection is closed." + StderrTail());

            var helper = _helper;
            var pipe = _pipe;

            try
            {
                Wire.Write(pipe, request);
                Dbg($"request written; awaiting response (timeout {HelperDriveService.ResponseTimeoutMs}ms)...");
            }
            catch (Exception ex)
            {
                // Write-stage failure (helper died / broken pipe) — NOT a paramdll logic failure. Tear down
                // so the caller can fall back to the host's own engine.
                TeardownLocked();
                throw new IOException("Out-of-process drive operation failed: could not send request (pipe broken)." + StderrTail(), ex);
            }

            // Bounded blocking read on a background thread; a timeout or helper exit aborts the pipe handle.
            try
            {
                var response = RunBlockingPipeOp("Read", HelperDriveService.ResponseTimeoutMs, pipe, helper, () => Wire.Read<IpcResponse>(pipe));
                Dbg("response read");
                return response;
            }
            catch (Exception ex) when (ex is TimeoutException || ex is OperationCanceledException
                                        || ex is ObjectDisposedException || ex is IOException
                                        || ex is EndOfStreamException)
            {
                bool exited = false;
                try
                {
                    exited = helper.HasExited;
                }
                catch
                {
                    // Can't observe; treat as exited.
                    exited = true;
                }

                var reason = exited
                    ? "helper process exited unexpectedly (likely a native paramdll crash)"
                    : "helper did not respond within timeout (read aborted via handle close; helper not killed to unblock)";
                // After an aborted read the pipe state is unknown, so the connection is never
                // reused.
                TeardownLocked();
                throw new IOException("Out-of-process drive operation failed: " + reason + StderrTail(), ex);
            }
        }

        private void TeardownLocked()
        {
            var helper = _helper;
            var pipe = _pipe;
            // Fields are cleared first so a second teardown finds nothing to release.
            _helper = null;
            _pipe = null;

            if (pipe != null)
            {
                try
                {
                    pipe.Dispose();
                }
                catch
                {
                }
            }

            if (helper != null)
            {
                try
                {
                    if (!helper.HasExited)
                        helper.Kill(entireProcessTree: true);
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        helper.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
        }

        private string StderrTail()
        {
            string text;
            lock (_stderr)
            {
                text = _stderr.ToString();
            }

            if (string.IsNullOrWhiteSpace(text))
                return string.Empty;

            // Include helper stderr in the failure message so failures can be root-caused from the log.
            return " Helper stderr: " + text.Trim();
        }

        private static void TryKill(Process helper)
        {
            try
            {
                helper.Kill(entireProcessTree: true);
            }
            catch
            {
            }
        }

        // Dbg writes the broker line through FileLogger (Debug) and, when DRIVEMGR_HELPER_DEBUG=1, also to
        // Console.Error with the elapsed milliseconds.
        private static readonly Stopwatch DbgClock = Stopwatch.StartNew();

        private static void Dbg(string msg)
        {
            try { FileLogger.Log.Debug("[broker] " + msg); } catch { }

            if (string.Equals(Environment.GetEnvironmentVariable("DRIVEMGR_HELPER_DEBUG"), "1", StringComparison.Ordinal))
                Console.Error.WriteLine($"[broker +{DbgClock.ElapsedMilliseconds,6}ms] {msg}");
        }

        /// <summary>
        /// Returns -1 when the process id can no longer be read.
        /// </summary>
        private static int SafePid(Process p) { try { return p.Id; } catch { return -1; } }

        /// <summary>
        /// Runs a blocking pipe operation on a background thread, polling with a bounded timeout. If the helper
        /// process exits while blocked, the pipe handle is disposed so the operation fails. If the bound elapses,
        /// the pipe handle is disposed and a TimeoutException is thrown — the helper is never killed just to
        /// unblock the pipe.
        /// </summary>
        private static T RunBlockingPipeOp<T>(string label, int timeoutMs, IDisposable pipeToAbort, Process helper, Func<T> blockingOp)
        {
            T result = default;
            Exception error = null;

            using (var done = new ManualResetEventSlim(false))
            {
                // The blocking call runs on its own thread because WaitForConnection and Read take
                // no timeout; the caller polls instead.
                var t = new Thread(() =>
                {
                    try
                    {
                        result = blockingOp();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        try { done.Set(); } catch { }
                    }
                }) { IsBackground = true, Name = "DriveMgrHelperPipe-" + label };
                t.Start();

                var sw = Stopwatch.StartNew();
                var weTimedOut = false;
                // Polls every 100 ms, so exit or timeout is noticed at most about 100 ms late.
                while (!done.Wait(100))
                {
                    bool exited = false;
                    try
                    {
                        exited = helper != null && helper.HasExited;
                    }
                    catch
                    {
                        exited = true;
                    }
                    if (exited)
                    {
                        // Helper died while we were blocked: close the pipe handle so the blocked op fails.
                        Dbg($"{label}: helper exited while blocked -> aborting pipe handle");
                        try { pipeToAbort.Dispose(); } catch { }
                        // Gives the worker up to 2 s to fail after the handle closes; if it is
                        // still blocked, a TimeoutException follows.
                        done.Wait(2000);
                        break;
                    }

                    if (sw.ElapsedMilliseconds >= timeoutMs)
                    {
                        // Timeout: close the pipe handle to abort the blocked pipe op. Do NOT kill the helper to satisfy the read.
                        Dbg($"{label}: timeout {timeoutMs}ms -> aborting pipe handle");
                        weTimedOut = true;
                        try { pipeToAbort.Dispose(); } catch { }
                        done.Wait(2000);
                        break;
                    }
                }

                // A worker error is rethrown first, so an exit-caused abort surfaces as the
                // worker's own exception.
                if (error != null)
                    throw error;
                if (!done.IsSet)
                    throw new TimeoutException($"{label} did not complete within {timeoutMs}ms (pipe handle closed to abort).");
                // Even if the worker finished just as the bound passed, a timed-out call is
                // reported as a timeout.
                if (weTimedOut)
                    throw new TimeoutException($"{label} timed out after {timeoutMs}ms.");

                return result;
            }
        }
    }
}

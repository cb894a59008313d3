using System;
using System.Buffers.Binary;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DriveManager.Ipc.Contract
{
    // Length-prefixed JSON framing.
    //
    // Frame layout:
    //     [0..4)  : Int32 payload length, little-endian
    //     [4..N)  : UTF-8 JSON payload
    public static class Wire
    {
        /// <summary>
        /// 256 * 1024 * 1024 = 268435456 bytes; Read and ReadAsync reject any prefix above this
        /// before allocating the body buffer.
        /// </summary>
        public const int MaxMessageBytes = 256 * 1024 * 1024; // 256 MiB safety cap

        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            // WriteIndented = false keeps the payload size predictable.
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            IncludeFields          = false,
            WriteIndented          = false
        };

        // Optional trace sink. Wrapped in try/catch so a failing sink can never
        // break IPC.
        public static Action<string>? Logger;

        // Verbose hot-path tracing (per-frame, per-chunk byte lines) is
        // gated -- set the DRIVEMGR_WIRE_TRACE=1 environment variable to enable.
        // Checked once; the helper call might still evaluate its string
        // argument but takes no lock and writes nothing by default.
        private static readonly bool Verbose =
            string.Equals(Environment.GetEnvironmentVariable("DRIVEMGR_WIRE_TRACE"), "1", StringComparison.Ordinal);

        // Finalized trace lines only -- these are low-frequency and fine as-is.
        private static void L(string m)
        {
            // Copied to a local so that a concurrent reset of Logger to null between the check and
            // the call cannot cause a null call.
            var log = Logger;
            if (log is null) return;
            try { log(m); } catch { }
        }

        // Hot-path trace lines (per-frame, per-4-byte-read) -- suppressed unless
        // DRIVEMGR_WIRE_TRACE=1.
        private static void LV(string m) { if (Verbose) L(m); }

        private static string Preview(byte[] data, int count)
        {
            // Only the first 2000 bytes are decoded; for a 5000-byte body the line ends with
            // "...(+3000 more bytes)".
            int n = Math.Min(count, 2000);
            // Decoding can split a multibyte UTF-8 character at the cut, which only affects the
            // trace text.
            var head = System.Text.Encoding.UTF8.GetString(data, 0, n);
            return count > n ? head + "...(+" + (count - n) + " more bytes)" : head;
        }

        public static void Write(Stream stream, object message)
        {
            // Serializes with the runtime type rather than object, so every property of the
            // derived message is written.
            var body = JsonSerializer.SerializeToUtf8Bytes(message, message.GetType(), Options);
            L($"Write: {message.GetType().Name} -> {body.Length} bytes");
            LV("Write JSON=" + Preview(body, body.Length));
            // The four bytes go out before the body; a reader treats the first four bytes of every
            // frame as the length.
            Span<byte> length = stackalloc byte[4];
            BinaryPrimitives.WriteInt32LittleEndian(length, body.Length);
            // Two separate writes; a frame is only whole once both have finished.
            stream.Write(length);
            stream.Write(body, 0, body.Length);
        }

        public static T Read<T>(Stream stream)
        {
            LV($"Read<{typeof(T).Name}>: awaiting 4-byte length prefix...");
            var head = ReadExact(stream, 4);
            int length = BinaryPrimitives.ReadInt32LittleEndian(head);

            // A negative value or an oversize value means the stream is out of sync or corrupt, so
            // reading stops here instead of allocating.
            if (length < 0 || length > MaxMessageBytes)
                throw new IOException($"Invalid IPC frame length {length}.");

            var body = ReadExact(stream, length);
            L($"Read: {typeof(T).Name} <- {length} bytes");
            LV("Read JSON=" + Preview(body, length));
            var value = JsonSerializer.Deserialize<T>(body, Options);
            // A JSON literal null is rejected, so callers never receive a null message.
            if (value is null) throw new IOException("IPC frame deserialized to null.");
            return value;
        }

        // Cancellable variant of Read. If `ct` is signalled while we are waiting
        // on a 4-byte length prefix (or the payload itself), the next ReadAsync
        // throws OperationCanceledException.
        public static async System.Threading.Tasks.Task<T> ReadAsync<T>(Stream stream, System.Threading.CancellationToken ct)
        {
            LV($"ReadAsync<{typeof(T).Name}>: awaiting 4-byte length prefix...");
            // Cancellation can leave part of a frame already consumed, after which the stream is
            // no longer aligned on a frame boundary.
            var head = await ReadExactAsync(stream, 4, ct).ConfigureAwait(false);
            int length = BinaryPrimitives.ReadInt32LittleEndian(head);

            if (length < 0 || length > MaxMessageBytes)
                throw new IOException($"Invalid IPC frame length {length}.");

            var body = await ReadExactAsync(stream, length, ct).ConfigureAwait(false);
            L($"ReadAsync: {typeof(T).Name} <- {length} bytes");
            LV("ReadAsync JSON=" + Preview(body, length));
            var value = JsonSerializer.Deserialize<T>(body, Options);
            if (value is null) throw new IOException("IPC frame deserialized to null.");
            return value;
        }

        /// <summary>
        /// Loops until exactly count bytes arrive, because a single pipe read may return fewer
        /// bytes.
        /// </summary>
        private static async System.Threading.Tasks.Task<byte[]> ReadExactAsync(Stream stream, int count, System.Threading.CancellationToken ct)
        {
            var buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int n = await stream.ReadAsync(buffer.AsMemory(offset, count - offset), ct).ConfigureAwait(false);
                // A zero-byte read means end of stream, so a partial frame becomes
                // EndOfStreamException instead of a short buffer.
                if (n <= 0) throw new EndOfStreamException("IPC peer closed the pipe.");
                offset += n;
                LV($"  ReadExactAsync: +{n} bytes ({offset}/{count})");
            }
            return buffer;
        }

        private static byte[] ReadExact(Stream stream, int count)
        {
            var buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                // With count equal to 0 the loop never runs and the result is an empty buffer,
                // which then fails as invalid JSON.
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0) throw new EndOfStreamException("IPC peer closed the pipe.");
                offset += n;
                LV($"  ReadExact: +{n} bytes ({offset}/{count})");
            }
            return buffer;
        }
    }
}

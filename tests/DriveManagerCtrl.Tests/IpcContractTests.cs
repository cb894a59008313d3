/*
 * Checks Wire's length-prefixed framing: messages written with Wire.Write must come back field for
 * field through both the blocking Read and ReadAsync, and every ValueDto kind must survive the
 * JSON round trip. Malformed input must be refused: a bad length prefix, a stream cut short inside
 * a frame, and a body that is the JSON literal null. The frame tests write the prefix themselves
 * with BitConverter.GetBytes on an Int32. They therefore only pass while Wire reads the four-byte
 * prefix in that same layout.
 */
using System.IO;
using System.Text;
using System.Threading;
using DriveManager.Ipc.Contract;
using Xunit;

namespace DriveManagerCtrl.Tests
{
    public class IpcContractTests
    {
        /// <summary>
        /// Uses a negative Int32 value and a nonzero index so the round trip covers a sign and both
        /// id fields, and leaves CreateDrive unset so its absence can be checked.
        /// </summary>
        private static IpcRequest Request() => new IpcRequest
        {
            Op = IpcOp.SetValue,
            SetValue = new SetValueRequest { DriveHandle = "d1", Id = new ParamIdDto { Number = 341, Index = 2 }, Value = ValueDto.FromInt32(-7) }
        };

        [Fact]
        public void RequestComesBackWholeThroughReadAndReadAsync()
        {
            var stream = new MemoryStream();
            // Two frames go back to back, so the first Read must consume exactly one frame and
            // leave the stream at the start of the second for ReadAsync.
            Wire.Write(stream, Request());
            Wire.Write(stream, Request());
            stream.Position = 0;

            // The array is built left to right, so Read takes the first frame and ReadAsync the
            // second; .Result waits for the async read to finish.
            foreach (var back in new[] { Wire.Read<IpcRequest>(stream), Wire.ReadAsync<IpcRequest>(stream, CancellationToken.None).Result })
            {
                Assert.Equal(IpcOp.SetValue, back.Op);
                // Request() never sets ProtocolVersion, so the value checked here comes from the
                // contract types, not from the test.
                Assert.Equal(ProtocolInfo.Version, back.ProtocolVersion);
                Assert.Equal("d1", back.SetValue.DriveHandle);
                Assert.Equal(341, back.SetValue.Id.Number);
                Assert.Equal(2, back.SetValue.Id.Index);
                Assert.Equal(-7, back.SetValue.Value.ToObject());
                Assert.Null(back.CreateDrive);
            }
        }

        [Fact]
        public void ValueDtoCarriesEachKindAcrossJson()
        {
            // Besides the kinds, Assert.Equal compares boxed values with their types and arrays by
            // content, so a uint coming back as a long, or the byte 255 coming back changed, would
            // fail.
            var values = new object[] { ulong.MaxValue, true, new byte[] { 1, 2, 255 }, null, "text", 2.5, -3L, 7u };
            foreach (var value in values)
            {
                var stream = new MemoryStream();
                Wire.Write(stream, ValueDto.FromObject(value));
                stream.Position = 0;
                Assert.Equal(value, Wire.Read<ValueDto>(stream).ToObject());
            }
            // A null string must give the Null kind rather than a String kind with no payload.
            Assert.Equal(ValueKind.Null, ValueDto.FromString(null).Kind);
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(Wire.MaxMessageBytes + 1)]
        public void InvalidLengthPrefixIsRefused(int length)
        {
            var frame = new MemoryStream();
            frame.Write(System.BitConverter.GetBytes(length), 0, 4);
            frame.Position = 0;
            Assert.Throws<IOException>(() => Wire.Read<IpcRequest>(frame));
            frame.Position = 0;
            Assert.Throws<IOException>(() => Wire.ReadAsync<IpcRequest>(frame, CancellationToken.None).GetAwaiter().GetResult());
        }

        [Fact]
        public void StreamEndingInsideAFrameIsRefused()
        {
            var full = new MemoryStream();
            Wire.Write(full, Request());
            // Dropping the last three bytes leaves a valid prefix that announces more body than
            // remains, so Read must report the more specific EndOfStreamException.
            var cut = new MemoryStream(full.ToArray(), 0, (int)full.Length - 3);
            Assert.Throws<EndOfStreamException>(() => Wire.Read<IpcRequest>(cut));
        }

        [Fact]
        public void JsonNullBodyIsRefused()
        {
            // The frame is well formed but deserializes to no object, and Read must throw rather
            // than hand null to its caller.
            var body = Encoding.UTF8.GetBytes("null");
            var frame = new MemoryStream();
            frame.Write(System.BitConverter.GetBytes(body.Length), 0, 4);
            frame.Write(body, 0, body.Length);
            frame.Position = 0;
            Assert.Throws<IOException>(() => Wire.Read<IpcResponse>(frame));
        }
    }
}

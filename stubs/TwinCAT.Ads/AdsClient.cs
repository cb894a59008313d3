// Stand-in for the ADS client library, which no registry serves: only AdsClient.Read, the one
// member the plug-in calls. There is no device behind it, so every read fails as an unconnected
// client does.
using System;

namespace TwinCAT.Ads
{
    public class AdsClient : IDisposable
    {
        public int Read(uint indexGroup, uint indexOffset, Memory<byte> readBuffer)
        {
            throw new InvalidOperationException(
                $"ADS read 0x{indexGroup:X}/0x{indexOffset:X} failed: no ADS device is connected.");
        }

        public void Dispose()
        {
        }
    }
}

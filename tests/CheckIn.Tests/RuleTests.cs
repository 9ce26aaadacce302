/*
 * Tests check three things. TimedLock must keep out a second thread while it is held and let it in
 * once disposed. COMPortCommunicator's hex conversions must accept spaces and odd lengths. A
 * closed port must report reads as -1 and refuse ReadLine.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace CheckIn.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Runs the attempt on a pool thread so that it comes from a thread other than the test's
        /// holder, and turns the TimeoutException from a 100 ms wait into false.
        /// </summary>
        static bool TakesLock(object gate)
        {
            return Task.Run(() =>
            {
                try { using (new TimedLock(gate, TimeSpan.FromMilliseconds(100))) return true; }
                catch (TimeoutException) { return false; }
            }).Result;
        }

        [Fact]
        public void TimedLockTimesOutWhileHeldAndIsFreeAfterDispose()
        {
            var gate = new object();
            using (new TimedLock(gate, TimeSpan.FromSeconds(1)))
                Assert.False(TakesLock(gate));
            Assert.True(TakesLock(gate));
        }

        [Fact]
        public void HexConversionsTakeSpacesAndOddLengths()
        {
            var port = new COMPortCommunicator();
            Assert.Equal(new byte[] { 0x0A, 0xFF }, port.HexStringToByteArray("0A FF"));
            // With an odd length, the trailing lone digit becomes its own byte: "AB" gives 0xAB
            // and "C" gives 0x0C.
            Assert.Equal(new byte[] { 0xAB, 0x0C }, port.HexStringToByteArray("ABC"));
            Assert.Throws<FormatException>(() => port.HexStringToByteArray("0G"));
            // Each byte is followed by a space, including the last.
            Assert.Equal("0A FF ", port.ByteArrayToHexString(new byte[] { 0x0A, 0xFF }));
        }

        [Fact]
        public void ClosedPortReadsMinusOneAndThrowsOnReadLine()
        {
            var port = new COMPortCommunicator();
            Assert.False(port.IsComPortOpen);
            Assert.Equal(-1, port.Read(new byte[4], 0, 4));
            Assert.Equal(-1, port.Read(new char[4], 0, 4));
            Assert.Equal("Com port is in Closed state", Assert.Throws<Exception>(() => port.ReadLine()).Message);
            // Writing to a closed port is expected to return without throwing.
            port.Write("dropped");
        }
    }
}

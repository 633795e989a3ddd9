using System;
using System.Runtime.InteropServices;
using Xunit;


namespace pac8093WNet.Tests
{
    /// <summary>
    /// Runs each public call of pac8093W against the stand-in in stubs/pac_i8093W.c. The native
    /// state is one per process, so each test has a slot of its own.
    /// </summary>
    public class pac8093WTests
    {
        /// <summary>
        /// The stand-in's own exports, which do to the card what a turning encoder would do.
        /// </summary>
        private class STUB
        {
             [DllImport("pac_i8093W.dll")]
             public static extern Int16 stub_i8093W_Turn(Int32 Slot, Int32 Channel, Int32 Counts);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 stub_i8093W_SetLines(Int32 Slot, Int32 Channel, Int32 A, Int32 B, Int32 C);
        };

        [Fact]
        public void Identity()
        {
            Assert.Equal(0, pac8093W.Init(0));
            Assert.True(pac8093W.FirmwareVersion(0) > 0);
            Assert.True(pac8093W.LibVersion() > 0);
            // The build date ("Mmm dd yyyy") followed by '\0' characters: one character for each
            // byte of the 32-byte buffer.
            string date = pac8093W.LibDate();
            Assert.Equal(32, date.Length);
            Assert.Matches(@"^[A-Z][a-z]{2} [ \d]\d \d{4}\0+$", date);
        }

        [Fact]
        public void Init()
        {
            Int16 mode = -1;
            Assert.Equal(0, pac8093W.Init(1));
            Assert.Equal(0, pac8093W.ReadChannelMode(1, 0, ref mode));
            Assert.Equal(0, mode);
        }

        [Fact]
        public void ChannelMode()
        {
            Int16 mode = 0;
            pac8093W.Init(2);
            Assert.Equal(0, pac8093W.SetChannelMode(2, 1, 3));
            Assert.Equal(0, pac8093W.ReadChannelMode(2, 1, ref mode));
            Assert.Equal(3, mode);
        }

        [Fact]
        public void Xor()
        {
            Int16 xorReg = 0;
            pac8093W.Init(3);
            Assert.Equal(0, pac8093W.SetXor(3, 2, 0x15));
            Assert.Equal(0, pac8093W.ReadXor(3, 2, ref xorReg));
            Assert.Equal(0x15, xorReg);
        }

        [Fact]
        public void Encoder()
        {
            Int32 count = 0;
            pac8093W.Init(4);
            STUB.stub_i8093W_Turn(4, 0, 100);
            STUB.stub_i8093W_Turn(4, 0, -250);
            Assert.Equal(0, pac8093W.ReadEncoder(4, 0, ref count));
            Assert.Equal(-150, count);
            pac8093W.ResetEncoder(4, 0);
            Assert.Equal(0, pac8093W.ReadEncoder(4, 0, ref count));
            Assert.Equal(0, count);
        }

        [Fact]
        public void LinesAndIndex()
        {
            Int32 a = -1, b = -1, c = -1;
            Int16 index = -1;
            pac8093W.Init(5);
            STUB.stub_i8093W_SetLines(5, 1, 1, 0, 0);
            Assert.Equal(0, pac8093W.ReadLineStatus(5, 1, ref a, ref b, ref c));
            Assert.Equal((1, 0, 0), (a, b, c));
            // C is low, so the index reads 1.
            pac8093W.ReadIndex(5, 1, ref index);
            Assert.Equal(1, index);
        }

        [Fact]
        public void Arr2Str()
        {
            // Little-endian UTF-16: 'O', 'K' and the euro sign U+20AC.
            byte[] buffer = { 0x4F, 0x00, 0x4B, 0x00, 0xAC, 0x20 };
            Assert.Equal("OK\u20AC", pac8093W.Arr2Str(buffer));
        }

        [Fact]
        public void StatusReachesCallerWithValueUntouched()
        {
            // Slot 6 is never initialised, so the native call refuses it.
            Int32 count = 12345;
            Assert.NotEqual(0, pac8093W.ReadEncoder(6, 0, ref count));
            Assert.Equal(12345, count);
        }
    };
}

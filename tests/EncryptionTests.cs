/*
 * Exercises the Encryption class through xUnit facts that each encrypt data, check that the result
 * differs from the input, and then restore it. Tests that read data back call
 * EncryptDataStreamInit again with the same key and block size first, so decryption starts from
 * the same key position that encryption used. The Rules region pins down how the key advances
 * across calls and what initialize alone does.
 */
namespace Galrovio.Tests
{
using System.IO;
using System.Text;
using Xunit;

    public class EncryptionTests
    {
        /// <summary>
        /// Returns an encryptor with bypass switched off and its key stream started, the same setup
        /// that Program.Main uses.
        /// </summary>
        private static Encryption Start(string key, byte block_size)
        {
            Encryption enc = new Encryption();
            enc.initialize();
            enc.b_BypassEncr = false;
            enc.EncryptDataStreamInit(key, block_size);
            return enc;
        }

        #region Jobs
        [Fact]
        public void StreamCipherDecryptsAfterFreshInit()
        {
            byte[] plain = Encoding.ASCII.GetBytes("stream cipher data");
            byte[] data = (byte[])plain.Clone();
            Encryption enc = Start("KEY", 5);
            enc.EncryptDataStream(data, data.Length);
            Assert.NotEqual(plain, data);
            // Restarts the key position before decrypting, because the Rules theory shows that the
            // position otherwise carries on from the previous call; UniCodeEncryptDataStream must
            // then undo EncryptDataStream byte for byte.
            enc.EncryptDataStreamInit("KEY", 5);
            enc.UniCodeEncryptDataStream(data, data.Length);
            Assert.Equal(plain, data);
        }

        [Fact]
        public void FileWriteThenFileReadGivesBytesBack()
        {
            byte[] plain = Encoding.ASCII.GetBytes("bytes in a file");
            string path = Path.GetTempFileName();
            try
            {
                Encryption enc = Start("KEY", 5);
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    enc.FileWrite(fs, (byte[])plain.Clone(), plain.Length);
                }
                // Comparing the raw file bytes with the plain text shows that FileWrite stored
                // them encrypted rather than as given.
                Assert.NotEqual(plain, File.ReadAllBytes(path));
                enc.EncryptDataStreamInit("KEY", 5);
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    Assert.Equal(plain, enc.FileRead(fs, plain.Length));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FileWriteStringThenFileReadStringGivesTextBack()
        {
            // Each of ü, ß and € is one UTF-16 unit, so these 8 chars are 16 bytes, the count that
            // FileReadString is passed below.
            string text = "Grüße €1";
            string path = Path.GetTempFileName();
            try
            {
                Encryption enc = Start("KEY", 5);
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    enc.FileWriteString(fs, text);
                }
                Assert.NotEqual(Encoding.Unicode.GetBytes(text), File.ReadAllBytes(path));
                enc.EncryptDataStreamInit("KEY", 5);
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    Assert.Equal(text, enc.FileReadString(fs, text.Length * 2));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void HexStringEncryptsAndDecryptsOverAllSixteenDigits()
        {
            string hex = "0123456789ABCDEF";
            byte[] s = new byte[hex.Length + 1];
            Encoding.ASCII.GetBytes(hex, 0, hex.Length, s, 0);
            // A 0xFF sentinel just past the digits lets the test check that EncryptHexString
            // writes a 0 terminator there.
            s[hex.Length] = 0xFF;
            // No initialize or key set-up is done here, so the hex transform is tested without any
            // key stream state.
            Encryption enc = new Encryption();
            enc.EncryptHexString(s, hex.Length);
            // By hand: each digit becomes (previous output + digit + 1) mod 16,
            // the previous output being 0 before the first: 0+0+1=1, 1+1+1=3,
            // 3+2+1=6, 6+3+1=A, A+4+1=F, F+5+1=5, ... , 8+F+1=8.
            string encrypted = Encoding.ASCII.GetString(s, 0, hex.Length);
            Assert.Equal("136AF5C4D72EB988", encrypted);
            Assert.Equal(0, s[hex.Length]);
            Assert.Equal(hex, enc.DecryptHexString(encrypted, hex.Length));
        }
        #endregion

        #region Rules
        /// <summary>
        /// With split 6 everything goes through one call; with split 3 it takes two. Equal results
        /// show that the key position survives between calls.
        /// </summary>
        [Theory]
        [InlineData(6)]
        [InlineData(3)]
        public void KeyByteCoversBlockSizePlusOneBytesThenWrapsAcrossCalls(int split)
        {
            byte[] data = new byte[6];
            Encryption enc = Start("AB", 1);
            enc.EncryptDataStream(data, split);
            byte[] rest = new byte[6 - split];
            enc.EncryptDataStream(rest, rest.Length);
            rest.CopyTo(data, split);
            // By hand: zeros XOR the key give the key bytes; block_size 1 gives
            // each key byte two data bytes, "A" "A" "B" "B", then "A" again.
            Assert.Equal(new byte[] { 0x41, 0x41, 0x42, 0x42, 0x41, 0x41 }, data);
        }

        /// <summary>
        /// Only initialize is called here, with b_BypassEncr left untouched, and the data is
        /// expected to come back unchanged.
        /// </summary>
        [Fact]
        public void BypassAsInitializeLeavesItLeavesDataAsItIs()
        {
            byte[] data = { 1, 2, 3, 4, 5, 6, 7 };
            Encryption enc = new Encryption();
            enc.initialize();
            enc.EncryptDataStream(data, data.Length);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, data);
        }
        #endregion
    }
}

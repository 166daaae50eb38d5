namespace Galrovio
{
using System.IO;
using Galrovio.Helper;
#pragma warning disable CS1591

    public class Encryption
    {
        /// <summary>
        /// The stream key pos
        /// </summary>
        public uint StreamKeyPos;
        /// <summary>
        /// The stream block pos
        /// </summary>
        public uint StreamBlockPos;
        /// <summary>
        /// The stream key
        /// </summary>
        public byte[] StreamKey;
        /// <summary>
        /// The stream BLK size
        /// </summary>
        public uint StreamBlkSize;
        /// <summary>
        /// The b bypass encryption flag
        /// </summary>
        public bool b_BypassEncr;
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void initialize()
        {
            StreamKeyPos = 0;
            StreamBlockPos = 0;
            StreamKey = null;
            StreamBlkSize = 0;
            b_BypassEncr = true;
            EncryptDataStreamInit("ENCRYPTION_KEY_PLACEHOLDER", 5);
        }

#if !SILVERLIGHT
        private void FixEncryption(byte[] data, byte datalength, byte[] key, byte block_size)
        {
            int key_length = key.Length;
            int datapointer = 0;
            int keypointer = 0;
            if (!b_BypassEncr)
            {
                while (datapointer < datalength)
                {
                    keypointer = 0;
                    for (; keypointer <= block_size; keypointer++)
                    {
                        data[datapointer] = (byte)(data[datapointer] ^ key[keypointer]);
                        datapointer++;
                    }
                    keypointer++;
                    if (keypointer == key_length)
                    {
                        keypointer = 0;
                    }
                    else
                    {
                        keypointer++;
                    }
                }
            }
            return;
        }
#endif

        #region EncryptDataStream

        /// <summary>
        /// Describes EncryptDataStream...
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="block_size">Size of the block.</param>
        public void EncryptDataStreamInit(string key, byte block_size)
        {
            StreamKeyPos = 0;
            StreamBlockPos = 0;
            StreamBlkSize = block_size;
            StreamKey = System.Text.Encoding.ASCII.GetBytes(key);
        }


        /// <summary>
        /// Describes UniCodeEncryptDataStream...
        /// </summary>
        /// This function is added to solve VS.NET C# problem
        /// that when LPCSTR is send to a function that has
        /// has prototype of LPBYTE it decypts is as LPSTR 
        /// (even it is not)
        /// This does actually a little bit overhead for runtime
        /// <param name="lpBuf">LPBUF.</param>
        /// <param name="datalength">Length of the data.</param>
        public void UniCodeEncryptDataStream(byte[] lpBuf, int datalength)
        {

            EncryptDataStream(lpBuf, datalength);
        }
        

        /// <summary>
        /// Describes EncryptDataStream...
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="datalength">Length of the data.</param>
        public void EncryptDataStream(byte[] data, int datalength)
        {
            int datapointer = 0;
            int key_length = StreamKey.Length;

            if (!b_BypassEncr)
            {
                while (datapointer < datalength)
                {
                    if (StreamBlockPos <= StreamBlkSize)
                    {
                        data[datapointer] = (byte)(data[datapointer] ^ StreamKey[StreamKeyPos]);
                        StreamBlockPos++;
                        datapointer++;
                    }
                    else
                    {
                        StreamBlockPos = 0;
                        StreamKeyPos++;
                        if (StreamKeyPos == key_length)
                        {
                            StreamKeyPos = 0;
                        }
                    }
                }
            }
        }
        #endregion
        #region FileRead
        /// <summary>
        /// Describes FileRead...
        /// </summary>
        /// <param name="Infile">The infile.</param>
        /// <param name="nCount">The n count.</param>
        /// <returns>byte[]</returns>
        public byte[] FileRead(System.IO.FileStream Infile, int nCount)
        {
            byte[] lpBuf = new byte[nCount];
            nCount = Infile.ReadAtLeast(lpBuf, nCount, false);
            System.Array.Resize(ref lpBuf, nCount);
            EncryptDataStream(lpBuf, nCount);
            return lpBuf;
        }
        #endregion
        #region FileReadString
        /// <summary>
        /// Describes FileReadString...
        /// </summary>
        /// <param name="Infile">The infile.</param>
        /// <param name="nCount">The n count.</param>
        /// <returns>string</returns>
        public string FileReadString(System.IO.FileStream Infile, int nCount)
        {
            byte[] lpBuf = new byte[nCount];
            nCount = Infile.ReadAtLeast(lpBuf, nCount, false);

            EncryptDataStream(lpBuf, nCount);
            return new string(System.Text.Encoding.Unicode.GetChars(lpBuf, 0, nCount));
        }
        #endregion
        #region FileWrite
        /// <summary>
        /// Describes FileWrite...
        /// </summary>
        /// <param name="Infile">The infile.</param>
        /// <param name="lpBuf">The LP buf.</param>
        /// <param name="nCount">The n count.</param>
        public void FileWrite(System.IO.FileStream Infile, byte[] lpBuf, int nCount)
        {
            EncryptDataStream(lpBuf, nCount);
            Infile.Write(lpBuf, 0, nCount);
        }
        #endregion
        #region FileWriteString
        /// <summary>
        /// Describes FileWriteString...
        /// </summary>
        /// <param name="Infile">The infile.</param>
        /// <param name="sText">The s text.</param>
        public void FileWriteString(System.IO.FileStream Infile, string sText)
        {
            byte[] lpbuf = Formatting.GetBytes(sText);
            int datalength = sText.Length * sizeof(char);
            EncryptDataStream(lpbuf, datalength);
            Infile.Write(lpbuf, 0, datalength);
        }
        #endregion
        #region EncryptHexString
        /// <summary>
        /// Describes EncryptHexString...
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="len">The len.</param>
        /// <returns>void</returns>
        public void EncryptHexString(byte[] s, int len)
        {
            byte[] del = System.Text.Encoding.ASCII.GetBytes("0123456789ABCDEF");
            int orig = 0;
            int actual;
            for (int i = 0; i < len; i++)
            {
                if (s[i] >= 'A')
                {
                    actual = 10 + s[i] - 'A';
                }
                else
                {
                    actual = s[i] - '0';
                }

                if (i == 0)
                {
                    orig = actual + 1;
                }
                else
                {
                    orig = orig + actual + 1;
                }

                orig %= del.Length;

                s[i] = del[orig];
            }
            s[len] = 0;
        }
        #endregion
        #region DecryptHexString
        /// <summary>
        /// Describes DecryptHexString...
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="len">The len.</param>
        /// <returns>string</returns>

        public string DecryptHexString(string str, int len)
        {
            string del = "0123456789ABCDEF";
            int def, j;
            int org = 0;
            System.Text.StringBuilder outstr = new System.Text.StringBuilder(str);

            for (int i = 0; i < len; i++)
            {
                if (str[i] >= 'A')
                {
                    def = 10 + str[i] - 'A';
                }
                else
                {
                    def = str[i] - '0';
                }

                if (i == 0)
                {
                    j = 1;
                }
                else
                {
                    j = org + 1;
                }

                if (def < j)
                {
                    org = del.Length + def - j;
                }
                else
                {
                    org = def - j;

                }
                outstr[i] = del[org];


                org = def;
            }


            return outstr.ToString();
        }
        #endregion
        #region EncryptAsciString
        /// <summary>
        /// Describes EncryptAsciString...
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="len">The len.</param>
        /// <returns>void</returns>
        private void EncryptAsciString(byte[] s, int len)
        {
            byte[] del = System.Text.Encoding.ASCII.GetBytes("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz");
            int orig = 0;
            int actual=0;

            for (int i = 0; i < len; i++)
            {
                if (s[i] >= 'a')
                {
                    actual = (36 + s[i]) - 97;
                }
                else
                {
                    if (s[i] >= 'A')
                    {
                        actual = (10 + s[i]) - 65;
                    }
                    else
                    {
                        actual = (s[i] - 48);
                    }
                }

                if (i == 0)
                {
                    orig = (actual + 1);
                }
                else
                {
                    orig = orig + actual + 1;
                }

                orig %= del.Length;

                s[i] = del[orig];
            }

            return;
        }
        #endregion
    }
}

namespace Galrovio.Example
{
using System;
using System.IO;
using System.Text;

    /// <summary>
    /// Runs the library's jobs on the caller's input: KEY FILE TEXT HEX.
    /// </summary>
    public static class Program
    {
        #region Main
        /// <summary>
        /// Writes TEXT and HEX encrypted to FILE, reads both back, then obfuscates HEX and undoes it.
        /// </summary>
        /// <param name="args">KEY FILE TEXT HEX.</param>
        public static void Main(string[] args)
        {
            string key = args[0], file = args[1], text = args[2], hex = args[3];
            Encryption enc = new Encryption();
            enc.initialize();
            enc.b_BypassEncr = false;
            enc.EncryptDataStreamInit(key, 5);
            byte[] hexBytes = Encoding.ASCII.GetBytes(hex);
            using (FileStream fs = new FileStream(file, FileMode.Create))
            {
                enc.FileWriteString(fs, text);
                enc.FileWrite(fs, hexBytes, hexBytes.Length);
            }
            Console.WriteLine("file bytes:       " + Convert.ToHexString(File.ReadAllBytes(file)));
            enc.EncryptDataStreamInit(key, 5);
            using (FileStream fs = new FileStream(file, FileMode.Open))
            {
                Console.WriteLine("FileReadString:   " + enc.FileReadString(fs, text.Length * sizeof(char)));
                Console.WriteLine("FileRead:         " + Encoding.ASCII.GetString(enc.FileRead(fs, hexBytes.Length)));
            }
            byte[] s = new byte[hex.Length + 1];
            Encoding.ASCII.GetBytes(hex, 0, hex.Length, s, 0);
            enc.EncryptHexString(s, hex.Length);
            string encrypted = Encoding.ASCII.GetString(s, 0, hex.Length);
            Console.WriteLine("EncryptHexString: " + encrypted);
            Console.WriteLine("DecryptHexString: " + enc.DecryptHexString(encrypted, hex.Length));
        }
        #endregion
    }
}

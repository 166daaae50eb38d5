namespace Galrovio.Helper
{
using System.Text;

    /// <summary>
    /// Turns strings into the bytes that the encryption writes.
    /// </summary>
    public static class Formatting
    {
        #region GetBytes
        /// <summary>
        /// Gets the UTF-16 little-endian bytes of a string, two per char,
        /// as Encoding.Unicode.GetChars turns them back.
        /// </summary>
        /// <param name="sText">The text.</param>
        /// <returns>byte[]</returns>
        public static byte[] GetBytes(string sText)
        {
            return Encoding.Unicode.GetBytes(sText);
        }
        #endregion
    }
}

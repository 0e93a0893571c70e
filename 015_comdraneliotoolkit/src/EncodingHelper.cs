/*
 * Guesses a file's text encoding from its leading byte-order mark. It opens the file read-only,
 * reads up to four bytes, and maps the UTF-8, little-endian and big-endian UTF-16 marks to the
 * matching Encoding. Anything else, or a stream that cannot seek, falls back to Encoding.Default.
 * The file is closed before the result is returned.
 */
using System.Text;
using System.IO;

namespace com.dranelio.toolkit
{
    public static class EncodingHelper
    {
        public static Encoding GetEncoding(string fileName)
        {
            Encoding enc = null;
            using (FileStream st = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Read the BOM
                if (st.CanSeek)
                {
                    var bom = new byte[4];
                    // A file shorter than four bytes leaves the rest of the array at zero, so it
                    // falls through to the default branch unless its first bytes match a mark.
                    st.Read(bom, 0, 4);

                    // Analyze the BOM
                    if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
                    {
                        enc = Encoding.UTF8;
                    }
                    else if ((bom[0] == 0xff && bom[1] == 0xfe) || (bom[0] == 0x00 && bom[1] == 0x00 && bom[2] == 0xfe && bom[3] == 0xff))
                    {
                        enc = Encoding.Unicode;
                    }
                    else if (bom[0] == 0xfe && bom[1] == 0xff)
                    {
                        enc = Encoding.BigEndianUnicode;
                    }
                    else
                    {
                        enc = Encoding.Default; //ansi
                    }

                    // Need to seek back to top. Cant read continously
                    st.Seek(0, SeekOrigin.Begin);
                }
                else
                {
                    enc = Encoding.Default; //ansi
                }
            }
            return enc;
        }
    }
}

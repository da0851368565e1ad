/*
 * Converts between .NET strings and GBK bytes through two lookup tables. Write sends each UTF-16
 * code unit at or below 0x7F as one byte and looks up all others as a high/low byte pair, throwing
 * when the pair's high byte is zero. Output is collected in a 65 KB buffer and flushed to the
 * stream. The decoders copy bytes below 0x80 as chars, combine any other byte with the next one
 * into a table index, and stop at a NUL byte. The private Read reports how many bytes it consumed,
 * so the public overloads can pad the result or resume reading.
 */
using System;
using System.Text;
using System.IO;

namespace GBKEncoding
{
    /// <summary>
    /// Simple encoder class for GBK.
    /// </summary>
    public static class GBKEncoder
    {
        #region Encode

        public static void Write(Stream s, string str)
        {
            byte cHigh = 0;
            byte cLow = 0;
            char iChar;
            int iOffset;
            int iLength = str.Length;

            Int32 iBufLen = 65 * 1024;
            byte[] byBuf = new byte[iBufLen];
            int iBufPos = 0;

            for (int i = 0; i < iLength; ++i)
            {
                // Flushing when one slot or fewer remains leaves room for a two-byte pair. With
                // 66560 bytes, the buffer is written once the position reaches 66559.
                if (iBufPos >= iBufLen - 1)
                {
                    s.Write(byBuf, 0, iBufPos);
                    iBufPos = 0;
                }

                iChar = str[i];
                if (iChar <= 0x7F)
                {
                    byBuf[iBufPos++] = (byte)iChar;
                }
                else
                {
                    // The encode table holds two bytes per UTF-16 code unit, high byte first, so
                    // U+4E2D reads offsets 0x9C5A and 0x9C5B.
                    iOffset = ((int)iChar) * 2;
                    cHigh = sm_mapUnicode2GBK[iOffset];
                    cLow = sm_mapUnicode2GBK[iOffset + 1];
                    if (cHigh != 0)
                    {
                        byBuf[iBufPos++] = cHigh;
                        byBuf[iBufPos++] = cLow;
                    }
                    else
                    {
                        throw (new Exception(string.Format("GBKEncoder can't encode character &#{0};.", (int)str[i])));
                    }
                }
            }

            if (iBufPos > 0)
            {
                s.Write(byBuf,0, iBufPos);
            }
        }

        public static byte[] ToBytes(string str)
        {
            using (System.IO.MemoryStream output = new System.IO.MemoryStream())
            {
                GBKEncoder.Write(output, str);
                return output.ToArray();
            }
        }
        #endregion // Encode

        #region Decoder

        public static string Read(byte[] buffer)
        {
            // A null buffer passes length 0 and still reaches the argument check, which throws
            // ArgumentException. An empty array throws too, since start index 0 is not below
            // length 0.
            return Read(buffer, 0, (buffer == null ? 0 : buffer.Length));
        }

        public static string Read(byte[] buffer, int iStartIndex, int iLength)
        {
            StringBuilder sb = new StringBuilder(iLength);

            int iReadbytes = Read(buffer, iStartIndex, iLength, sb);

            // Each unconsumed byte shows as one '?'. A NUL at offset 3 of a 10-byte range returns
            // 3 and appends seven '?'.
            if (iReadbytes < iLength)
            {
                sb.Append('?', (iLength - iReadbytes));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the number of bytes consumed: the offset of the first NUL, iLength - 1 when the
        /// range ends on an unpaired lead byte, or iLength otherwise.
        /// </summary>
        private static int Read(byte[] buffer, int iStartIndex, int iLength, StringBuilder sb)
        {
            if (buffer == null || iStartIndex < 0 || iStartIndex >= buffer.Length || (iStartIndex + iLength) > buffer.Length)
            {
                throw (new System.ArgumentException("Invalid arguments."));
            }

            byte cHigh = 0;
            byte cLow = 0;

            int iEnd = iStartIndex + iLength;
            for (int i = iStartIndex; i < iEnd; ++i)
            {
                cHigh = buffer[i];
                if (cHigh == 0)
                {
                    return i - iStartIndex;
                }

                if (cHigh < 0x80)
                {
                    sb.Append((char)cHigh);
                }
                else
                {
                    i = i + 1;
                    if (i >= iEnd)
                    {
                        return iLength - 1;
                    }
                    cLow = buffer[i];
                    // The lead byte forms the high 8 bits of the index, so bytes 0xD6 and 0xD0
                    // read entry 0xD6D0. A zero entry means no mapping and appends two '?' chars.
                    int iOffset = (cHigh << 8) + cLow;

                    ushort us = sm_mapGBK2Unicode[iOffset];
                    if (us > 0)
                    {
                        sb.Append((char)us);
                    }
                    else
                    {
                        sb.Append("??");
                    }
                }
            }
            return iLength;
        }

        public static string Read(System.IO.Stream s)
        {
            if (s == null)
            {
                throw new System.ArgumentNullException("s");
            }

            // s.Length and the Seek below both need a seekable stream.
            System.Text.StringBuilder sb = new StringBuilder((int)s.Length);

            Int32 iBufLen = 65 * 1024;
            byte[] byBuf = new byte[iBufLen];

            int iReadLen = 0;
            int iReadbytes = 0;
            while ((iReadLen = s.Read(byBuf, 0, iBufLen)) > 0)
            {
                iReadbytes = Read(byBuf, 0, iReadLen, sb);
                if (iReadbytes != iReadLen)
                {
                    // A shortfall of exactly one byte means a lead byte was split across two
                    // reads, so the stream moves back one byte and the next read starts with that
                    // byte.
                    if (iReadbytes + 1 == iReadLen && iReadLen > 1)
                    {
                        s.Seek(-1, System.IO.SeekOrigin.Current);
                    }
                    else
                    {
                        // Any larger shortfall means a NUL was found, and a lone byte at the end of the
                        // stream cannot be completed; decoding stops there.
                        break;
                    }
                }
            }
            return sb.ToString();
        }
        #endregion // Decoder

        #region Member

        // Map Unicode To GBK
        static byte[] sm_mapUnicode2GBK;

        // Map GBK To Unicode
        public static ushort[] sm_mapGBK2Unicode;

        #endregion // Member
    }
}

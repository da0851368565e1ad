/*
 * Wraps one StringBuilder behind a lazily created singleton. Its Append overloads for the built-in
 * types forward to that builder and return the instance so that calls can be chained. Get hands
 * back the text gathered so far and empties the buffer, while Clean empties it without reading.
 * All callers share the one buffer, so text from a chain that never reaches Get or Clean appears
 * at the front of the next caller's result.
 */
using System;
using System.Text;

namespace LiteCommon.String
{
    public class StringBuilderEx
    {
        private StringBuilder m_iStringBuilder;
        private static StringBuilderEx m_iInstance;

        /// <summary>
        /// The constructor is private, so Instance is the only way to get an object and at most one
        /// exists.
        /// </summary>
        private StringBuilderEx()
        {
            if (m_iStringBuilder == null)
            {
                m_iStringBuilder = new StringBuilder();
            }
            return;
        }

        public static StringBuilderEx Instance
        {
            get { if (m_iInstance == null) { m_iInstance = new StringBuilderEx(); }; return m_iInstance; }
        }

        public StringBuilderEx Append(bool value)
        {
            this.m_iStringBuilder.Append(value);
            // Instance is this same object, since only the singleton ever exists.
            return Instance;
        }

        public StringBuilderEx Append(byte value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(char value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(char[] value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(decimal value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(double value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(float value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(int value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(long value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(object value)
        {
            // A null object appends nothing.
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(sbyte value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(short value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(string value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(uint value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(ulong value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public StringBuilderEx Append(ushort value)
        {
            this.m_iStringBuilder.Append(value);
            return Instance;
        }

        public string Get()
        {
            string ret = m_iStringBuilder.ToString();
            // Setting Length to zero empties the buffer but keeps its capacity for the next use.
            m_iStringBuilder.Length = 0;
            return ret;
        }

        public StringBuilderEx Clean()
        {
            // Drops any text gathered so far without returning it, for example after a chain was
            // abandoned.
            m_iStringBuilder.Length = 0;
            return Instance;
        }
    }
}

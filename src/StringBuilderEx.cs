/*
 * Offers one process-wide StringBuilder behind a lazily created singleton: Append calls chain
 * through Instance, and Get returns the accumulated text and empties the builder. One build must
 * end with Get or Clean before the next begins, or their text runs together.
 */
using System.Text;

public class StringBuilderEx
{
    private StringBuilder m_iStringBuilder;
    private static StringBuilderEx m_iInstance;

    private StringBuilderEx()
    {
        if (m_iStringBuilder == null)
        {
            m_iStringBuilder = new StringBuilder();
        }
    }

    public static StringBuilderEx Instance
    {
        get
        {
            if (m_iInstance == null)
            {
                m_iInstance = new StringBuilderEx();
            }
            return m_iInstance;
        }
    }

    public StringBuilderEx Append(long value)
    {
        m_iStringBuilder.Append(value);
        return Instance;
    }

	public StringBuilderEx Append(int value)
	{
		m_iStringBuilder.Append(value);
		return Instance;
	}
	
    public StringBuilderEx Append(string value)
    {
        m_iStringBuilder.Append(value);
        return Instance;
    }

    public string Get()
    {
        string iResult = m_iStringBuilder.ToString();
        m_iStringBuilder.Length = 0;

        return iResult;
        
    }

    public StringBuilderEx Clean()
    {
        m_iStringBuilder.Length = 0;
        return Instance;
    }
}

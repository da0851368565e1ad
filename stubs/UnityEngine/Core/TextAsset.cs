// Stand-in of the Unity engine (UnityEngine): TextAsset, the text or bytes of a file.
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this(string.Empty) { }

		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }

		internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

		public string text
		{
			get
			{
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

		public override string ToString() { return text; }
	}
}

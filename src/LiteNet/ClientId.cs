namespace LiteNet
{
    /// <summary>
    /// 唯一id
    /// </summary>
    public class ClientId
    {
        /// <summary>
        /// Generate never hands out 0, so it can serve as the "no client" value until m_Id wraps
        /// around.
        /// </summary>
        public const uint None = 0;
        uint m_Id = 1; // 自动++
        public static ClientId Instance = new ClientId();

        /// <summary>
        /// 生成无冲突的id。
        /// </summary>
        /// <returns>新的ClientId。</returns>
        public uint Generate()
        {
            // Not thread-safe. Concurrent accept callbacks could read the same value before it is
            // incremented.
            return m_Id++;
        }
    }
}


namespace TT.tools {
    /// <summary>
    /// Helpers for the effect files.
    /// </summary>
    public static class TEngine {
        /// <summary>
        /// An attribute value as int; empty or not a number gives 0.
        /// </summary>
        public static int GetIntFromString(string str) {
            int n = 0;
            if (!string.IsNullOrEmpty(str)) {
                int.TryParse(str.Trim(), out n);
            }
            return n;
        }
    }
}

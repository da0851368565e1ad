using UnityEngine;

namespace RENLABEX
{
    /// <summary>
    /// 声音控制
    /// </summary>
    [UnConfuseAll]
    public class AudioClipHandler : MonoBehaviour
    {
        /// <summary>
        /// 声音文件
        /// </summary>
        public AudioClip ClipFile;
    }
}

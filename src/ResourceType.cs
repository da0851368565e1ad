using UnityEngine;

/// <summary>
/// 资源类型
/// </summary>
public enum ResourceType
{
    /// <summary>
    /// 纹理贴图
    /// </summary>
    eTexture,
    /// <summary>
    /// GameObject
    /// </summary>
    eGameObject,
    /// <summary>
    /// 骨骼动画序列
    /// </summary>
    eSklAnim,
    /// <summary>
    /// 声音
    /// </summary>
    eSound,
    /// <summary>
    /// aprefba定义文件
    /// </summary>
    ePrfb,
}

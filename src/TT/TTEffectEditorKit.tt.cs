namespace TT
{
    /// <summary>
    /// 碰撞类型
    /// </summary>
    public enum COLLITION_TYPE
    {
        /// <summary>
        /// 球形碰撞
        /// </summary>
        Sphere,

        /// <summary>
        /// 层碰撞
        /// </summary>
        CollisionLayer,
    }

    /// <summary>
    /// 颜色渐变
    /// </summary>
    public enum COLOR_GRADUAL_TYPE
    {
        /// <summary>
        /// 钳制
        /// </summary>
        CLAMP,

        /// <summary>
        /// 循环
        /// </summary>
        LOOP,

        /// <summary>
        /// 反向
        /// </summary>
        REVERSE,
    }

    /// <summary>
    /// 摄像机模式
    /// </summary>
    public enum CameraMode : int
    {
        /// <summary>
        /// 编辑器模式
        /// </summary>
        ENUM_EDITORMODE = 0,

        /// <summary>
        /// 游戏模式
        /// </summary>
        ENUM_GAMEMODE,
    }

    /// <summary>
    /// 方向类型
    /// </summary>
    public enum DIRECTION_TYPE
    {
        /// <summary>
        /// Directions for emitted particles; One sends all in a single direction.
        /// </summary>
        One,

        Cone,

        Sphere,

        Cylindrical,
    }

    /// <summary>
    /// 发射器类型
    /// </summary>
    public enum EMITTYPE
    {
        /// <summary>
        /// 点
        /// </summary>
        POINT = 0,

        /// <summary>
        /// 方形
        /// </summary>
        BOX,

        /// <summary>
        /// 球形
        /// </summary>
        SPHERE,

        /// <summary>
        /// 圆圈
        /// </summary>
        CIRCLE,

        /// <summary>
        /// 线条
        /// </summary>
        LINE,

        /// <summary>
        /// 网格
        /// </summary>
        Mesh,
    }

    /// <summary>
    /// 身体部分
    /// </summary>
    public enum ENUM_BODYBART
    {
        /// <summary>
        /// 脸
        /// </summary>
        ENUM_BODYPART_FACE = 0,

        /// <summary>
        /// 眼睛
        /// </summary>
        ENUM_BODYPART_EYE,

        ENUM_BODYPART_MEIBAO,
    }

    /// <summary>
    /// 幅度类型
    /// </summary>
    public enum MAGTYPE
    {
        /// <summary>
        /// Whether a magnitude is a constant or follows a curve over time.
        /// </summary>
        Fixed,

        Curve,
    }

    /// <summary>
    /// 原点
    /// </summary>
    public enum ORIPOINT
    {
        /// <summary>
        /// 中心
        /// </summary>
        CENTER,

        /// <summary>
        /// 左上角
        /// </summary>
        LEFT_UP,

        /// <summary>
        /// 左底角
        /// </summary>
        LEFT_BOTTOM,

        /// <summary>
        /// 右底角
        /// </summary>
        RIGHT_BOTTOM,

        /// <summary>
        /// 右上角
        /// </summary>
        RIGHT_UP,

        /// <summary>
        /// 底部中央
        /// </summary>
        BOTTOM_CENTER,

        /// <summary>
        /// 顶部中央
        /// </summary>
        TOP_CENTER,

        /// <summary>
        /// 左中央
        /// </summary>
        LEFT_CENTER,

        /// <summary>
        /// 右侧中心
        /// </summary>
        RIGHT_CENTER,
    };

    /// <summary>
    /// Used as the rotation or scale mode; NONE turns the change off.
    /// </summary>
    public enum RSTYPE
    {
        /// <summary>
        /// null
        /// </summary>
        NONE,

        /// <summary>
        /// 简单的
        /// </summary>
        SIMPLE,

        /// <summary>
        /// 曲线
        /// </summary>
        CURVE,
    }

    /// <summary>
    /// How a sprite faces: to the camera, in its own space, or flat on the XZ plane.
    /// </summary>
    public enum STYPE
    {
        /// <summary>
        /// 广告牌
        /// </summary>
        BILLBOARD,

        BILLBOARD_SELF,

        XZ
    };

    /// <summary>
    /// 特效脚本类型
    /// </summary>
    public enum TEffectScriptType
    {
        /// <summary>
        /// 缩放
        /// </summary>
        TEffectScriptType_ScaleEffect = 0,

        /// <summary>
        /// 旋转
        /// </summary>
        TEffectScriptType_RotObject = 1
    };
}

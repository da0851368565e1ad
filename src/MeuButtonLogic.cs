/// <summary>
/// Where a circular layout begins.
/// </summary>
public enum StartCirclePos
{
    Up, //顶部

    Down, //底部
}

/// <summary>
/// 起始点
/// </summary>
public enum StartPoint
{
    TopLeft,

    TopRight,

    BottomRight,

    BottomLeft,
}

/// <summary>
/// Water motion: fixed direction, around an island, from a flow map, or still.
/// </summary>
public enum WaterMovementType
{
    /// <summary>
    /// 水流方向
    /// </summary>
    directional, 

    island,

    flowmap,

    still,
}

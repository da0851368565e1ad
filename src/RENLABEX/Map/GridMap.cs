namespace RENLABEX.Map
{
    public enum E_GridObject
    {
        None = 0,
        Transform = 1,
    }

    /// <summary>
    /// The eight neighbour directions use 0 to 7. Max is set explicitly to 10 rather than following
    /// them.
    /// </summary>
    public enum PathGridNearby
    {
        XP = 0, XN = 1, ZP = 2, ZN = 3, XPZP = 4, XNZP = 5, XPZN = 6, XNZN = 7,
        Max = 10,
        // The first and last of the eight directions, and the first diagonal, as the loops over them name them.
        Top = XP,
        RightTop = XNZN,
        Up = XP,
        Right_Down = XNZN,
        Left_Up = XPZP,
    }
}

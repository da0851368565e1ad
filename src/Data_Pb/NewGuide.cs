namespace Data_Pb
{
    /// <summary>
    /// SourceData ids of the new-player guide effects. The id of the mount appear effect is not
    /// known here; 0 is no SourceData row, so the mount appears without it.
    /// </summary>
    public enum NewGuide
    {
        bichu_effect = 0,
    }
}

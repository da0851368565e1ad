namespace RENLABEX.Weather
{
    /// <summary>
    /// Time of day the weather shows.
    /// </summary>
    public enum E_WeatherType
    {
        None = 0,
        Day = 1,
        Night = 2,
    }
}

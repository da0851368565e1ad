/*
 * Concrete weather component group adding nothing to its base class.
 */
using RENLABEX.Weather;

public class WeatherCompGroup : WeatherCompGroupBase
{
}

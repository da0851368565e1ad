/*
 * Concrete weather info type adding nothing to its base class.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Weather
{
    public class WeatherInfo : WeatherInfoBase
    {
    }    
}

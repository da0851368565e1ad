/*
 * Three enums naming affector kinds and, for the bomb variant, a decay mode and a shape; all
 * number implicitly from zero, so member order fixes their stored values.
 */
using UnityEngine;

namespace TT.Xft
{
    public enum AFFECTORTYPE
    {
        RotateAffector,
        UVAffector,
        UVRotAffector,
        ScaleAffector,
        ColorAffector,
        GravityAffector,
        BombAffector,
        AirFieldAffector,
        JetAffector,
        VortexAffector,
        TurbulenceAffector
    }

    public enum BOMBDECAYTYPE
    {
        None,
        Linear,
        Exponential
    }

    public enum BOMBTYPE
    {
        Planar,
        Spherical,
        Cylindrical
    }
}

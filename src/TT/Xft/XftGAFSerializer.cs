/*
 * A frame rectangle of four ushort fields, each 0 to 65535, and a two-member enum.
 */
using UnityEngine;

namespace TT.Xft
{
    public struct EanFrame
    {
        public ushort Width;
        public ushort Height;
        public ushort X;
        public ushort Y;
    }

    public enum GAFTTYPE
    {
        Planar,
        Spherical,
    }
}

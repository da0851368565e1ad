/*
 * Grid coordinates at half-unit resolution. GetGridPos doubles world x and z and truncates them,
 * keeping y as it is. Position stores the three floats and caches a key packed from x and z as
 * x*1000 + z*65536, which serves as its hash. Equality compares only x and z.
 */
using UnityEngine;
using System;

/// <summary>
/// 2d寻路数据
/// 每1格子分成（2*2小格子）,每个小格子大小为0.5f
/// </summary>
public class Grid
{
    /// <summary>
    /// 计算Key的辅助参数
    /// </summary>
    public static int nKeyRangeY = 65536;
    public static int nKeyRangeX = 1000;

    /// <summary>
    /// 格子数，格子大小1，1格子分割的个数2，*2
    /// </summary>
    public static uint Count = 2;


    /// <summary>
    /// 格子大小
    /// 一格子大小1m*1m
    /// </summary>
    public static Vector3 WalkUnit = new Vector3(1 / (float)Count, 1 / (float)Count, 1 / (float)Count);

    /// <summary>
    /// 格子坐标
    /// </summary>
    public struct Position
    {
        private float fx;
        private float fy;
        private float fz;
        /// <summary>
        /// Every setter recomputes this key, so it tracks the current x and z; y plays no part in
        /// it.
        /// </summary>
        private int nHashCode;

        public float x
        {
            get
            {
                return fx;
            }
            set
            {
                fx = value;
                nHashCode = (int)(x * nKeyRangeX) + (int)(z * nKeyRangeY);
            }
        }

        public float y
        {
            get { return fy; }
            set
            {
                nHashCode = (int)(x * nKeyRangeX) + (int)(z * nKeyRangeY);
                fy = value;
            }
        }

        public float z
        {
            get { return fz; }
            set
            {
                fz = value;
                nHashCode = (int)(x * nKeyRangeX) + (int)(z * nKeyRangeY);
            }
        }

        public static implicit operator Vector3(Position _Pos)
        {
            return new Vector3(_Pos.x, _Pos.y, _Pos.z);
        }

        /// <summary>
        /// Two positions that differ only in y compare equal, matching the hash, which ignores y.
        /// </summary>
        public static bool operator ==(Position _A, Position _B)
        {
            return _A.x == _B.x && _A.z == _B.z;
        }

        public static bool operator !=(Position _A, Position _B)
        {
            return _A.x != _B.x || _A.z != _B.z;
        }

        public static Position operator +(Position _A, Position _B)
        {
            return new Position
            {
                x = _A.x + _B.x,
                y = _A.y + _B.y,
                z = _A.z + _B.z,
            };
        }

        public static Position operator -(Position _A, Position _B)
        {
            return new Position
            {
                x = _A.x - _B.x,
                y = _A.y - _B.y,
                z = _A.z - _B.z,
            };
        }

        public static Position operator *(Position a, float d)
        {
            // The struct parameter is a copy, so the caller's value is unchanged, and the setters
            // keep the copy's hash in step.
            a.x *= d;
            a.y *= d;
            a.z *= d;
            return a;
        }

        public static Position operator /(Position a, float d)
        {
            a.x /= d;
            a.y /= d;
            a.z /= d;
            return a;
        }

        public static bool Border(Position _A, Position _B)
        {
            // True for the same cell and all eight surrounding cells, since each difference may be
            // up to 1.
            return (Mathf.Abs(_A.x - _B.x) <= 1f && Mathf.Abs(_A.z - _B.z) <= 1f) ? true : false;
        }

        public static void Add(ref Position _A, Position _B)
        {
            _A.x += _B.x;
            _A.y += _B.y;
            _A.z += _B.z;
        }

        public override bool Equals(object obj)
        {
            return obj is Position && this == (Position)obj;
        }

        public override int GetHashCode()
        {
            return nHashCode;
        }

        public override string ToString()
        {
            return "x:" + x + ", y:" + y + ", z:" + z;
        }
    }

    /// <summary>
    /// 将一个坐标点转换为格子坐标
    /// </summary>
    /// <param name="_Pos"></param>
    /// <returns></returns>
    public static Position GetGridPos(Vector3 _Pos)
    {
        return new Position
        {
            x = FormatGridPos(_Pos.x),
            y = _Pos.y,
            z = FormatGridPos(_Pos.z)
        };
    }

    /// <summary>
    /// 对数据进行缩小
    /// </summary>
    /// <param name="_Value"></param>
    /// <returns></returns>
    public static int FormatGridPos(float _Value)
    {
        // Truncates toward zero: 1.6 gives 3 and -0.8 gives -1, while every value between -0.5 and
        // 0.5 gives 0.
        return (int)(_Value * 2f);
    }
}

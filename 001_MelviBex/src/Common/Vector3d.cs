using System;

namespace MelviBex.Common
{
    /// <summary>
    /// Mutable 3D vector over a three-element array. Every component write goes through the
    /// indexer, which keeps the cached unit vector in step.
    /// </summary>
    [Serializable]
    public class Vector3d
    {
        /// <summary>
        /// 单位化向量
        /// </summary>
        private Vector3d _normalized;

        /// <summary>
        /// 值
        /// </summary>
        private double[] values = new double[3];

        public double this[int index]
        {
            get { return values[index]; }
            set
            {
                values[index] = value;
                // Any component write drops the cached unit vector, so normalized is rebuilt on
                // its next read.
                _normalized = null;
            }
        }

        /// <summary>
        /// 向量的纬度、三维向量，paiy纬度=3
        /// </summary>
        private readonly int dimension = 3;

        /// <summary>
        /// These are single shared instances, and they remain settable through X, Y, Z and the
        /// indexer.
        /// </summary>
        public static readonly Vector3d zero = new Vector3d(0, 0, 0);
        public static readonly Vector3d one = new Vector3d(1, 1, 1);
        public static readonly Vector3d up = new Vector3d(0, 1, 0);
        public static readonly Vector3d down = new Vector3d(0, -1, 0);
        public static readonly Vector3d left = new Vector3d(-1, 0, 0);
        public static readonly Vector3d right = new Vector3d(1, 0, 0);
        public static readonly Vector3d forward = new Vector3d(0, 0, 1);
        public static readonly Vector3d back = new Vector3d(0, 0, -1);

        /// <summary>
        /// new Vector3d() picks this overload over the all-optional one; both give the zero vector.
        /// </summary>
        public Vector3d()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public Vector3d(double x = 0, double y = 0, double z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d(Vector3d v3) : this(v3.X, v3.Y, v3.Z)
        {
        }

        public double X
        {
            get { return this[0]; }
            set { this[0] = value; }
        }

        public double Y
        {
            get { return this[1]; }
            set { this[1] = value; }
        }

        public double Z
        {
            get { return this[2]; }
            set { this[2] = value; }
        }

        public double x
        {
            get { return this[0]; }
            set { this[0] = value; }
        }

        public double y
        {
            get { return this[1]; }
            set { this[1] = value; }
        }

        public double z
        {
            get { return this[2]; }
            set { this[2] = value; }
        }

        public override string ToString()
        {
            return "Vector3:(" + X + "," + Y + "," + Z + ")";
        }

        public override bool Equals(object obj)
        {
            var v3 = obj as Vector3d;
            if (v3 == null) return false;
            return X == v3.X && Y == v3.Y && Z == v3.Z;
        }

        public Vector3d Inverse()
        {
            // A zero component maps to 0 instead of infinity. For example, (2, 0, 4) gives (0.5,
            // 0, 0.25).
            return new Vector3d(X == 0 ? 0 : 1 / X, Y == 0 ? 0 : 1 / Y, Z == 0 ? 0 : 1 / Z);
        }

        #region operator

        public static Vector3d operator +(Vector3d p1, Vector3d p2) => new Vector3d(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);

        public static Vector3d operator -(Vector3d p1, Vector3d p2) => new Vector3d(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);

        public static Vector3d operator -(Vector3d v)
        {
            return new Vector3d(-v.X, -v.Y, -v.Z);
        }

        /// <summary>
        /// 有向线段除 得到比例，以第一个向量为准，得到比例
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double operator /(Vector3d v1, Vector3d v2)
        {
            if (v2.IsZero())
                throw new Exception("零向量不能做除数");
            var times = v1.magnitude / v2.magnitude;
            // The sign is negative whenever isSameDirection is false. For example, (-4, 0, 0) /
            // (2, 0, 0) gives 2, then -2.
            if (!isSameDirection(v1, v2)) times = -times;
            return times;
        }

        /// <summary>
        /// 缩放向量
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Vector3d operator *(Vector3d v1, Vector3d v2) => scale(v1, v2);

        public static Vector3d operator *(Vector3d p1, double p2) => new Vector3d(p1.X * p2, p1.Y * p2, p1.Z * p2);

        public static Vector3d operator /(Vector3d p1, double p2) => new Vector3d(p1.X / p2, p1.Y / p2, p1.Z / p2);

        public static Vector3d operator *(double p1, Vector3d p2) => new Vector3d(p2.X * p1, p2.Y * p1, p2.Z * p1);

        public static Vector3d operator /(double p1, Vector3d p2) => new Vector3d(p1 / p2.X, p1 / p2.Y, p1 / p2.Z);

        #endregion operator

        #region

        /// <summary>
        /// 缩放向量，各个分量对应相乘
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Vector3d scale(Vector3d v1, Vector3d v2)
        {
            double x = v1.X * v2.X;
            double y = v1.Y * v2.Y;
            double z = v1.Z * v2.Z;
            return new Vector3d(x, y, z);
        }

        #endregion

        #region

        /// <summary>
        /// 矢量叉乘(也称外积) 获取的向量是垂直于两个向量形成的平面的 <para>
        /// v1.Y * v2.Z - v1.Z * v2.Y, 
        /// v1.Z * v2.X - v1.X * v2.Z, 
        /// v1.X * v2.Y - v1.Y * v2.X</para>
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static Vector3d Cross(Vector3d v1, Vector3d v2)
        {
            double x = v1.Y * v2.Z - v1.Z * v2.Y;
            double y = v1.Z * v2.X - v1.X * v2.Z;
            double z = v1.X * v2.Y - v1.Y * v2.X;
            return new Vector3d(x, y, z);
        }

        #endregion

        #region 

        /// <summary>
        /// 单位化向量，大小为1，方向不变
        /// </summary>
        public Vector3d normalized
        {
            get
            {
                // The copy is built once and reused until a component changes, so every caller
                // gets this same instance.
                if (_normalized == null)
                {
                    _normalized = new Vector3d(this);
                    _normalized.Normalize();
                }
                return _normalized;
            }
        }

        #endregion

        #region

        /// <summary>
        /// 两点间距
        /// </summary>
        /// <param name="min"></param>
        /// <param name="maX"></param>
        /// <returns></returns>
        public static double Distance(Vector3d min, Vector3d maX)
        {
            // Swapping the arguments gives the same result. For example, the distance from (0, 0,
            // 0) to (1, 2, 2) is 3.
            return (maX - min).magnitude;
        }

        #endregion

        #region

        /// <summary>
        /// 向量在另外一个向量上的投影
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static Vector3d projection_vector3(Vector3d p1, Vector3d p2)
        {
            double p1p2 = Dot(p1, p2.normalized);
            Vector3d PP = p2.normalized * p1p2;
            return PP;
        }

        #endregion

        #region 
        /// <summary>
        /// 向量在平面上的投影
        /// </summary>
        /// <param name="v"></param>
        /// <param name="normal"></param>
        /// <returns></returns>
        public static Vector3d projection_plane(Vector3d v, Vector3d normal)
        {
            Vector3d pp = projection_vector3(v, normal);
            return v - pp;
        }

        #endregion

        #region 

        /// <summary>
        /// 判断平行度
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool isParallel(Vector3d v1, Vector3d v2, double deviation = 0.000002)
        {
            double times;
            return isParallel(v1, v2, out times, deviation);
        }

        /// <summary>
        /// 判断平行度
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <routeAB name="times">是v1=times*v2,以v2为准，得到的缩放比例</routeAB>
        /// <param name="deviation"></param>
        /// <returns></returns>
        public static bool isParallel(Vector3d v1, Vector3d v2, out double times, double deviation = 0.000002)
        {
            //为了避免出现非常小的数，会导致计算错误，所以要整理一下向量
            v1 = new Vector3d(v1);
            v2 = new Vector3d(v2);
            for (int i = 0; i < 3; i++)
            {
                // Any component whose magnitude is below deviation becomes zero in these copies;
                // the callers' vectors stay as they are.
                v1[i] = System.Math.Abs(v1[i]) < deviation ? 0 : v1[i];
                v2[i] = System.Math.Abs(v2[i]) < deviation ? 0 : v2[i];
            }
            times = 0;
            // A zero v2 is never parallel to anything, and times stays 0.
            if (v2.IsZero()) return false;
            // After these six checks a component is zero in v1 exactly when it is zero in v2, so
            // every ratio below divides by a nonzero value. A zero v1 against a nonzero v2 returns
            // false here.
            if (v1.X == 0 && v2.X != 0) return false;
            if (v1.Y == 0 && v2.Y != 0) return false;
            if (v1.Z == 0 && v2.Z != 0) return false;
            if (v2.X == 0 && v1.X != 0) return false;
            if (v2.Y == 0 && v1.Y != 0) return false;
            if (v2.Z == 0 && v1.Z != 0) return false;
            // Only one shared axis is nonzero, so the vectors are parallel whatever the ratio.
            if (v1.X == 0 && v2.X == 0 && v1.Y == 0 && v2.Y == 0)    //z axis
            {
                times = v1.Z / v2.Z;
                return true;
            }
            if (v1.X == 0 && v2.X == 0 && v1.Z == 0 && v2.Z == 0)    //y axis
            {
                times = v1.Y / v2.Y;
                return true;
            }
            if (v1.Y == 0 && v2.Y == 0 && v1.Z == 0 && v2.Z == 0)    //x axis
            {
                times = v1.X / v2.X;
                return true;
            }
            //2D
            if (v1.X == 0 && v2.X == 0)//yz
            {
                // times is v1 over v2. For example, v1 = (0, 4, 6) and v2 = (0, 2, 3) give 2 and
                // 2, so the result is true with times 2.
                double xy = v1.Y / v2.Y;
                double xz = v1.Z / v2.Z;
                times = xy;
                return System.Math.Abs(xy - xz) < deviation;
            }
            if (v1.Y == 0 && v2.Y == 0)//xz
            {
                double yx = v1.X / v2.X;
                double yz = v1.Z / v2.Z;
                times = yx;
                return System.Math.Abs(yx - yz) < deviation;
            }
            if (v1.Z == 0 && v2.Z == 0)//xy
            {
                double zx = v1.X / v2.X;
                double zy = v1.Y / v2.Y;
                times = zy;
                return System.Math.Abs(zx - zy) < deviation;
            }
            else//3D
            {
                double x = v1.X / v2.X;
                double y = v1.Y / v2.Y;
                double z = v1.Z / v2.Z;
                times = x;
                // deviation serves both as the zero threshold above and as the tolerance between
                // component ratios here.
                return System.Math.Abs(x - y) < deviation && System.Math.Abs(x - z) < deviation;
            }
        }

        /// <summary>
        /// 两向量是否同向
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool isSameDirection(Vector3d v1, Vector3d v2)
        {
            //计算平行度，以v2为主，返回倍数
            double times;
            // A zero or negative ratio means not the same direction. For example, (-1, 0, 0)
            // against (2, 0, 0) gives times -0.5, so the result is false.
            return isParallel(v1, v2, out times, 0.000002) && times > 0;
        }


        #endregion

        #region

        /// <summary>
        /// 判断垂直性
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static bool isVertical(Vector3d v1, Vector3d v2)
        {
            // This is an exact comparison with no tolerance, unlike isParallel, so rounding error
            // can make nearly perpendicular vectors fail.
            return 0 == (v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z);
        }

        #endregion

        #region

        /// <summary>
        /// 向量涨夹角
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double angle(Vector3d v1, Vector3d v2)
        {
            var cosAngle = (v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z) / (v1.magnitude * v2.magnitude);
            // The result is signed: an acute angle is positive, while a right or obtuse angle is
            // negative. For example, cos 0.5 gives about 1.047, cos 0 gives -π/2 and cos -1 gives
            // -π. A zero-length vector gives NaN.
            if (cosAngle > 0) return System.Math.Acos(cosAngle);
            return -System.Math.Acos(cosAngle);
        }

        /// <summary>
        /// Z takes the constructor default of 0.
        /// </summary>
        public static implicit operator Vector3d(Vector2d v) => new Vector3d(v.X, v.Y);

        /// <summary>
        /// Z is dropped.
        /// </summary>
        public static explicit operator Vector2d(Vector3d v) => new Vector2d(v.X, v.Y);

        #endregion

        #region 

        /// <summary>
        /// 向量的长度平方
        /// </summary>
        public double sqrMagnitude
        {
            get
            {
                // For example, (3, 4, 0) gives 25, and magnitude then gives 5.
                double sum = 0;
                foreach (var t in values)
                {
                    sum += t * t;
                }
                return sum;
            }
        }

        /// <summary>
        /// 向量的长度
        /// </summary>
        public double magnitude
        {
            get { return System.Math.Sqrt(sqrMagnitude); }
        }

        #endregion

        #region

        /// <summary>
        /// 判断是否是零向量
        /// </summary>
        public bool IsZero()
        {
            // This is an exact test, so a component such as 1e-12 counts as nonzero.
            foreach (var t in values)
            {
                if (t != 0)
                    return false;
            }
            return true;
        }


        /// <summary>
        /// 单位化
        /// </summary>
        /// <returns></returns>
        public void Normalize()
        {
            double num = magnitude;
            for (int i = 0; i < values.Length; i++)
            {
                // This writes to values directly, bypassing the indexer, so the cache reset below
                // is needed. A zero vector divides 0 by 0 and every component becomes NaN.
                values[i] /= num;
            }
            _normalized = null;
        }

        /// <summary>
        /// 缩放向量，各个分量对应相乘
        /// </summary>
        /// <param name="scal"></param>
        public void Scale(Vector3d scal)
        {
            //按对应x,y相乘
            for (int i = 0; i < dimension && i < scal.dimension; i++)
            {
                // Writes go through the indexer, so each one also drops the normalized cache.
                this[i] *= scal[i];
            }
        }

        /// <summary>
        /// 向量在整体上缩放  *
        /// </summary>
        /// <param name="scal"></param>
        public void Scale(double scal)
        {
            for (int i = 0; i < dimension; i++)
            {
                this[i] *= scal;
            }
        }

        #endregion

        #region

        /// <summary>
        /// 点乘也被称为内积、数量积。两个向量的对应的坐标相乘后、相加即可得到他们的内积， v1.x * v2.x + v1.y * v2.y + v1.z * v2.z
        /// 向量点乘得到一个标量（scalar），表明两个向量的相似度，越大则越相似。
        /// 1.点乘可以用来计算两个向量的夹角
        /// 2.点乘可以获取一个向量在另外一个向量上的投影
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double Dot(Vector3d v1, Vector3d v2)
        {
            if (v1.dimension != v2.dimension) throw new System.Exception("向量纬度不同   点乘");
            double result = 0;
            for (int i = 0; i < v1.dimension; i++)
            {
                result += v1[i] * v2[i];
            }
            return result;
        }

        #endregion

    }
}

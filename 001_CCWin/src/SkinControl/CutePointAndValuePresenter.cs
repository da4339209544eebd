/*
 * Maps between positions of a scroll bar's middle button and scroll values, both counted from
 * zero. SetPointAndValueCount stores the two counts, and the two lookups derive indexes from them
 * with rounded integer arithmetic in long.
 */
using System;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 鼠标在滚动条中的位置
    /// </summary>
    internal enum ScrollBarPart
    {
        NotInBar,
        InRaiseButton,
        InDescentButton,
        InMiddleButton,
        InMiddlePre,
        InMiddlePost
    }

    /// <summary>
    /// 滚动条中间按钮的位置(点)与值的对应关系。点与值都从 0 数起,
    /// 点 i 对应值 i*(值数-1)/(点数-1) 四舍五入,两端互相对应。
    /// </summary>
    public class CutePointAndValuePresenter
    {
        private int _pointCount;
        private int _valueCount;

        public int PointCount
        {
            get { return _pointCount; }
        }

        public int ValueCount
        {
            get { return _valueCount; }
        }

        public void SetPointAndValueCount(int pointCount, int valueCount)
        {
            _pointCount = pointCount;
            _valueCount = valueCount;
        }

        /// <summary>
        /// 值对应的点的范围;点比值少时为最近的一个点
        /// </summary>
        public void GetPointIndexFromValueIndex(int valueIndex, out int start, out int end)
        {
            long p = _pointCount - 1, v = _valueCount - 1;
            if (p <= 0 || v <= 0)
            {
                start = end = 0;
                return;
            }
            // A point i rounds to value j when (2j-1)p/2v <= i < (2j+1)p/2v. For example, 5 points
            // and 3 values (p=4, v=2) give points 1 to 2 for value 1.
            start = (int)Math.Max(0, CeilDiv((2 * valueIndex - 1) * p, 2 * v));
            end = (int)Math.Min(p, CeilDiv((2 * valueIndex + 1) * p, 2 * v) - 1);
            if (end < start)
            {
                // With fewer points than values the range can come out empty, and then the nearest
                // point is used; e.g. 2 points and 5 values put value 1 at point 0.
                start = end = (int)((2 * valueIndex * p + v) / (2 * v));
            }
        }

        public void GetExactValueIndexFromPointIndex(int pointIndex, out int valueIndex)
        {
            long p = _pointCount - 1, v = _valueCount - 1;
            if (p <= 0 || v <= 0)
            {
                valueIndex = 0;
                return;
            }
            // (2iv+p)/(2p) is i*v/p rounded half up; e.g. with p=4 and v=2, point 3 gives 16/8 =
            // 2.
            valueIndex = (int)Math.Max(0, Math.Min(v, (2 * pointIndex * v + p) / (2 * p)));
        }

        private static long CeilDiv(long a, long b)
        {
            // This is a ceiling division for a positive divisor, because truncating a negative
            // quotient toward zero already rounds it up.
            return a >= 0 ? (a + b - 1) / b : -(-a / b);
        }
    }
}

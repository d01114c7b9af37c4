/*
 * Axis-aligned rectangle stored as four double edges, with Top treated as the larger vertical
 * value, as Intersects and InfiniteRect assume y grows upward. The + operator builds the bounding
 * box of two rectangles. InverseRect gives a seed for a running union, and InfiniteRect contains
 * every finite rect. Scale grows or shrinks about the centre, while * scales coordinates about the
 * origin.
 */
using System;

namespace ManagedUtils
{
    public class Rect
    {
        public Rect(double left, double right, double top, double bottom)
        {
            m_left = left;
            m_right = right;
            m_top = top;
            m_bottom = bottom;
        }

        public Rect()
        {
            m_left = 0;
            m_right = 0;
            m_top = 0;
            m_bottom = 0;
        }

        /// <summary>
        /// Edges are kept as given; neither constructors nor setters enforce Left &lt;= Right or
        /// Bottom &lt;= Top.
        /// </summary>
        private double m_left;
        private double m_right;
        private double m_top;
        private double m_bottom;

        /// <summary>
        /// Multiplies every edge, so the scaling is about the origin and not the centre:
        /// (1,3,4,2)*2 gives (2,6,8,4).
        /// </summary>
        public static Rect operator *(Rect a, double m)
        {
            return new Rect(a.Left * m, a.Right * m, a.Top * m, a.Bottom * m);
        }

        /// <summary>
        /// The same instance, or two nulls, compare equal; one null gives false; otherwise all four
        /// edges must match exactly.
        /// </summary>
        public static bool operator ==(Rect l, Rect r)
        {
            if (Object.ReferenceEquals(l, r))
                return true;

            if (((object)l == null) | ((object)r == null))
                return false;

            return l.Left == r.Left && l.Right == r.Right && l.Top == r.Top && l.Bottom == r.Bottom;
        }

        public static bool operator !=(Rect l, Rect r)
        {
            return !(l == r);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Intersects on this rect returns true for any finite rect, because no finite edge passes
        /// the extreme values.
        /// </summary>
        public static Rect InfiniteRect()
        {
            return new Rect(double.MinValue, double.MaxValue,
                double.MaxValue, double.MinValue);
        }

        public bool IsZero
        {
            get { return Left == 0 && Right == 0 && Top == 0 && Bottom == 0; }
        }

        /// <summary>
        /// Edges sit at the opposite extremes, so l + InverseRect() equals l for any l: Min(l.Left,
        /// MaxValue) is l.Left, and so on.
        /// </summary>
        public static Rect InverseRect()
        {
            return new Rect(double.MaxValue, double.MinValue,
                double.MinValue, double.MaxValue);
        }


        /// <summary>
        /// Left and Bottom take the minimum, Right and Top the maximum; for example (0,2,2,0) +
        /// (1,5,3,1) gives (0,5,3,0).
        /// </summary>
        public static Rect operator +(Rect l, Rect r)
        {
            return new Rect(Math.Min(l.Left, r.Left), Math.Max(l.Right, r.Right), Math.Max(l.Top, r.Top), Math.Min(l.Bottom, r.Bottom));
        }

        #region Properties

        public double Width
        {
            get { return m_right - m_left; }
        }

        /// <summary>
        /// Height is absolute whatever the edge order, while Width turns negative when Left &gt;
        /// Right.
        /// </summary>
        public double Height
        {
            get 
            {
                if (m_top > m_bottom)
                    return m_top - m_bottom;
                return m_bottom - m_top;
            }
        }

        public double Left
        {
            get { return m_left; }
            set { m_left = value; }
        }

        public double Right
        {
            get { return m_right; }
            set { m_right = value; }
        }

        public double Top
        {
            get { return m_top; }
            set { m_top = value; }
        }

        public double Bottom
        {
            get { return m_bottom; }
            set { m_bottom = value; }
        }
        #endregion

        public override string ToString()
        {
            return string.Format("({0}, {1}) -> ({2}, {3})", m_left, m_right, m_top, m_bottom);
        }

        /// <summary>
        /// Only strict comparisons reject, so rects that merely touch at an edge count as
        /// intersecting; both rects need Top &gt;= Bottom.
        /// </summary>
        public bool Intersects(Rect r)
        {
            if (r.Left > m_right)
                return false;
            if (r.Right < m_left)
                return false;

            if (r.Top < m_bottom)
                return false;
            if (r.Bottom > m_top)
                return false;

            return true;
        }

        /// <summary>
        /// InfiniteRect and InverseRect come back as the same instance, since their Width would
        /// overflow to infinity.
        /// </summary>
        public Rect Scale(double m)
        {
            if (this.Left == double.MinValue || this.Left == double.MaxValue)
                return this;

            // Each edge moves inward by Width*(1-m), capped at half the width, so the rect
            // collapses to its centre at m <= 0.5. For width 10 and m 0.8 each side moves 2, which
            // leaves width 6.
            if (m < 1)
                return new Rect(this.Left + Math.Min(this.Width / 2, this.Width * (1 - m)),
                    this.Right - Math.Min(this.Width / 2, this.Width * (1 - m)),
                    this.Top - Math.Min(this.Height / 2, this.Height * (1 - m)),
                    this.Bottom + Math.Min(this.Height / 2, this.Height * (1 - m)));

            // Each edge moves outward by Width*(m-1), capped at half the width, so the size at
            // most doubles: width 10 with m 1.5 or m 3 both give width 20.
            return new Rect(this.Left - Math.Min(this.Width / 2, this.Width * (m - 1)),
                    this.Right + Math.Min(this.Width / 2, this.Width * (m - 1)),
                    this.Top + Math.Min(this.Height / 2, this.Height * (m - 1)),
                    this.Bottom - Math.Min(this.Height / 2, this.Height * (m - 1)));
        }
    }
}

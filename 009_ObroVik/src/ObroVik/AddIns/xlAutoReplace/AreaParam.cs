/*
 * Describes an integer rectangle by its top-left X and Y and its Width and Height. It derives the
 * far edges, the area and a text ID from those values. It also hit-tests points with both edges
 * counted as inside.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlAutoReplace
{
    [ComVisible(false)]
    public class AreaParam
    {
        public int X
        {
            get;
            set;
        }
        public int Y
        {
            get;
            set;
        }
        public int Height
        {
            get;
            set;
        }
        public int Width
        {
            get;
            set;
        }

        public int FinalX
        {
            get
            {
                return X + Width;
            }
        }

        public int FinalY
        {
            get
            {
                return Y + Height;
            }
        }

        public int Area
        {
            get
            {
                return Height * Width;
            }
        }

        public string ID
        {
            get
            {
                // Order is X, Y, Width, Height: X=10, Y=20, Width=5, Height=3 gives "10_20_5_3".
                return string.Format("{0}_{1}_{2}_{3}", X, Y, Width, Height);
            }
        }

        /// <summary>
        /// With all -1 values FinalX and FinalY are -2, so IsInArea is false for every point and
        /// Area is 1.
        /// </summary>
        public AreaParam()
        {
            X = -1;
            Y = -1;

            Height = -1;
            Width = -1;
        }

        public AreaParam(int x, int y, int w, int h)
        {
            X = x;
            Y = y;

            Height = h;
            Width = w;
        }

        /// <summary>
        /// Both bounds are inclusive: X=10, Width=5 accepts x from 10 through 15, six values.
        /// </summary>
        public bool IsInArea(int x, int y)
        {
            return x >= X && x <= FinalX && y >= Y && y <= FinalY;
        }
    }
}

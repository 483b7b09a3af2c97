using System;
using System.Collections.Generic;

namespace ObroVik.SubstringOperations
{
     [System.Runtime.InteropServices.ComVisible(false)]
    internal class Position : IEquatable<Position>, IComparable<Position>
    {
        public string value;
        public int index;
        public int length;
        public string replace;
        public string delimiter;

        internal Position(string value, string delimiter, int index, int length, string replace) 
        {
            this.value = value;
            this.delimiter = delimiter;
            this.index = index;
            this.length = length;
            this.replace = replace;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Position position = obj as Position;
            if (position == null)
            {
                return false;
            }
            return Equals(position);
        }
        
        /// <summary>
        /// Sorts by start index. At equal index the longer match comes first, so the widest match
        /// at a position leads.
        /// </summary>
        public int CompareTo(Position comparePosition)
        {
            if (comparePosition == null)
            {
                return 1;
            }
            int index = this.index.CompareTo(comparePosition.index);
            if (index == 0)
            {
                return comparePosition.length.CompareTo(this.length);
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// Matches Equals, which uses only index and length. Distinct pairs can collide, for
        /// example index 1 with length 0 and index 0 with length 100000.
        /// </summary>
        public override int GetHashCode()
        {
            return this.index * 100000 + this.length;
        }

        public bool Equals(Position other)
        {
            if (other == null)
            {
                return false;
            }
            return (this.index.Equals(other.index) && this.length.Equals(other.length));
        }
    }

     /// <summary>
     /// Treats two positions as duplicates when they start at the same index, whatever their
     /// length.
     /// </summary>
     internal class PositionComparerByIndex : IEqualityComparer<Position>
     {
         public bool Equals(Position x, Position y)
         {
             // Check whether the compared objects reference the same data.
             if (ReferenceEquals(x, y))
             {
                 return true;
             }
             // Check whether any of the compared objects is null.
             if (x == null || y == null)
                 return false;

             //Check whether the positions start at the same index.
             return x.index == y.index;
         }

         // If Equals() returns true for a pair of objects 
         // then GetHashCode() must return the same value for these objects.
         public int GetHashCode(Position x)
         {
             return x.index;
         }
     }

     /// <summary>
     /// Treats y as equal to x when y starts within x's span [index, index+length-1]. The relation
     /// is not symmetric. The constant hash sends every pair to Equals, so comparisons are
     /// quadratic.
     /// </summary>
     internal class PositionComparerByIntersection : IEqualityComparer<Position>
     {
         public bool Equals(Position x, Position y)
         {
             // Check whether the compared objects reference the same data.
             if (ReferenceEquals(x, y))
             {
                 return true;
             }
             // Check whether any of the compared objects is null.
             if (x == null || y == null)
                 return false;

             //Check whether y starts inside x.
             return (x.index <= y.index) && !(y.index > x.index + x.length - 1);
         }

         // If Equals() returns true for a pair of objects 
         // then GetHashCode() must return the same value for these objects.
         public int GetHashCode(Position x)
         {
             return 1;
         }
     }
}

/*
 * Keeps one bit per cell of a rectangular block whose top-left corner is the row and column given
 * to the constructor. SetMask turns on the bits for a sub-rectangle given in sheet coordinates,
 * and Check reads one bit back. Each row holds colCount / 32 + 1 uint words, with the most
 * significant bit first.
 */
namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Simple bit mask 1 - 255 - T, 0 - F
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BitMask
    {
        protected uint[][] mask;
        protected int row, column;
        protected int rowCount, colCount;

        public BitMask(int row, int column, int rowCount, int colCount)
        {
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.colCount = colCount;
            if (rowCount > 0 && colCount > 0)
            {
                int rb = rowCount;
                int cb = colCount / 32 + 1;
                mask = new uint[rb][];
                for (int r = 0; r < rb; r++) mask[r] = new uint[cb];
            }
        }

        public void SetMask(int row, int column, int rowCount, int colCount)
        {
            // Coordinates are made relative to the block, and the far edges are clamped to its
            // size. For column offset 40 the word is 40 / 32 = 1. Because C# masks shift counts to
            // five bits, 31 - 40 shifts by 23, which is the ninth bit from the top of that word.
            int cs = column - this.column;
            int rs = row - this.row;
            int ce = cs + colCount - 1;
            int re = rs + rowCount - 1;
            if (ce >= this.colCount) ce = this.colCount - 1;
            if (re >= this.rowCount) re = this.rowCount - 1;

            for (int c = cs; c <= ce; c++)
                for (int r = rs; r <= re; r++)
                {
                    uint b = mask[r][c / 32];
                    mask[r][c / 32] = b | (1u << (31 - c));
                }
        }

        public bool Check(int row, int column)
        {
            // A block with a zero row or column count has no array, so every cell then counts as
            // set.
            if (mask == null) return true;

            int c = column - this.column;
            int r = row - this.row;
            return (r >= 0 && r < rowCount && c >= 0 && c < colCount && (mask[r][c / 32] & (1 << (31 - c))) != 0);
        }
    }
}

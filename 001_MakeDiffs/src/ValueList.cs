using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MakeDiffs
{
    /// <summary>
    /// A growable list of structs kept in one array, read and written by index.
    /// </summary>
    internal class ValueList<T> : IDisposable where T : struct
    {
        private T[] items;
        private int length;
        private readonly long maxLength = -1;

        /// <summary>The number of items a buffer of the given size holds.</summary>
        public static int GetCapacityByBufferSizeInBytes(int bytes) => Math.Max(1, bytes / Marshal.SizeOf(typeof(T)));

        /// <param name="preallocate">true allocates the whole capacity now, so a lack of memory shows at once.</param>
        public ValueList(int capacity, bool preallocate)
        {
            items = new T[preallocate ? capacity : Math.Min(capacity, 16)];
        }

        /// <param name="maxLength">The most items the list may hold; -1 for no limit.</param>
        public ValueList(int capacity, long maxLength) : this(capacity, false)
        {
            this.maxLength = maxLength;
        }

        public long Length => length;

        public T this[int index]
        {
            get { if ((uint)index >= (uint)length) throw new IndexOutOfRangeException(); return items[index]; }
            set { if ((uint)index >= (uint)length) throw new IndexOutOfRangeException(); items[index] = value; }
        }

        public void Append(ref T value) => Insert(length, ref value, 1);

        /// <summary>Inserts count copies of value at index.</summary>
        public void Insert(int index, ref T value, int count)
        {
            if (index < 0 || index > length)
                throw new IndexOutOfRangeException();
            if (maxLength >= 0 && length + count > maxLength)
                throw new InvalidOperationException("The list is full.");
            if (length + count > items.Length)
                Array.Resize(ref items, Math.Max(length + count, items.Length * 2));
            Array.Copy(items, index, items, index + count, length - index);
            for (int i = 0; i < count; i++)
                items[index + i] = value;
            length += count;
        }

        public void Remove(int index, int count)
        {
            if (index < 0 || count < 0 || index + count > length)
                throw new IndexOutOfRangeException();
            Array.Copy(items, index + count, items, index, length - index - count);
            length -= count;
        }

        public void Dispose()
        {
            items = new T[0];
            length = 0;
        }
    }

    /// <summary>
    /// A table of structs with a fixed number of columns; new rows are filled with the default value.
    /// </summary>
    internal class ValueTable<T> : IDisposable where T : struct
    {
        private readonly ValueList<T> cells;
        private T defaultValue;

        public ValueTable(int columns, int capacity, T defaultValue, bool preallocate = false)
        {
            Columns = columns;
            this.defaultValue = defaultValue;
            cells = new ValueList<T>(capacity, preallocate);
        }

        public int Columns { get; }

        public int Rows => rows;
        private int rows;

        public T this[int row, int column]
        {
            get { return cells[Index(row, column)]; }
            set { cells[Index(row, column)] = value; }
        }

        public void AddNewRow() => InsertNewRowAt(Rows);

        public void InsertNewRowAt(int row)
        {
            if (row < 0 || row > Rows)
                throw new IndexOutOfRangeException();
            cells.Insert(row * Columns, ref defaultValue, Columns);
            rows++;
        }

        public void RemoveRowAt(int row)
        {
            if (row < 0 || row >= Rows)
                throw new IndexOutOfRangeException();
            cells.Remove(row * Columns, Columns);
            rows--;
        }

        private int Index(int row, int column)
        {
            if ((uint)row >= (uint)Rows || (uint)column >= (uint)Columns)
                throw new IndexOutOfRangeException();
            return row * Columns + column;
        }

        public void Dispose() => cells.Dispose();
    }

    /// <summary>
    /// The lines of a text, one per row of a sheet.
    /// </summary>
    internal class StringList : List<string>
    {
        /// <summary>The lines joined by line breaks, as DiffPlex takes a text.</summary>
        public string Text => string.Join("\n", this);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Controllers;

namespace ObroVik.AddIns.xlCellInspector
{
    #region Event Arguments 

    /// <summary>
    /// Describes event arguments for stack position change
    /// </summary>
    public class HistoryEventArgs : EventArgs
    {
        public HistoryEventArgs(int oldPosition, int newPosition) : base()
        {
            this.OldPosition = oldPosition;
            this.NewPosition = newPosition;
        }
        public int NewPosition { get; set; }
        public int OldPosition { get; set; }
    }
    #endregion

    #region Class HistoryManager
    /// <summary>
    /// Keeps up to 100 visited cells, unique by full address, with a current position used for back
    /// and forward.
    /// </summary>
    internal class HistoryManager
    {
        #region Events
        public event EventHandler<HistoryEventArgs> PositionChanged;
        public event EventHandler ItemsChanged;
        #endregion

        #region Determiners
        List<RangeWrapper> stack = new List<RangeWrapper>();
        int limit = 100;
        int stackPosition = -1;
        #endregion

        #region Public Properties
        public int StackPosition
        {
            get { return this.stackPosition; }
            set
            {
                if (this.stackPosition != value)
                {
                    // The event reports the requested position before clamping, so NewPosition can
                    // lie outside the stack.
                    var args = new HistoryEventArgs(this.stackPosition, value);
                    // With an empty stack this clamps to -1, because Count - 1 is -1.
                    if (value < 0) value = 0;
                    else if (value >= this.Count) value = this.Count - 1;
                    this.stackPosition = value;
                    if (this.PositionChanged != null) this.PositionChanged(this, args);
                }
            }
        }
        /// <summary>
        /// Determines if there are back stack items to show
        /// </summary>
        public bool HasBackItems { get { return this.StackPosition > 0; } }
        /// <summary>
        /// Determines if there are forward stack items to show
        /// </summary>
        public bool HasForwardItems { get { return this.StackPosition < this.Count - 1; } }
        #endregion

        #region Constructor
        public HistoryManager() : base()
        { }
        #endregion

        #region Inalidation Method
        /// <summary>
        /// Helper method to keep only the history items of the listed workbooks
        /// </summary>
        /// <param name="names">A list of workbook names whose items are kept</param>
        public void Invalidate(List<string> names)
        {
            if (names == null || names.Count <= 0) return;

            List<RangeWrapper> newStack = new List<RangeWrapper>();
            for (int i = 0; i < this.Count; i++)
            {
                string workBookName = this.stack[i].BookName;
                if (names.Contains(workBookName))
                    newStack.Add(this.stack[i]);
            } //for i

            //Replace old stack with new one
            this.stack = newStack;
            // The position is reset to the first item, not kept on the cell that was current
            // before.
            this.StackPosition = 0;
            if (this.ItemsChanged != null)
                this.ItemsChanged(this, new EventArgs());
        }
        #endregion

        #region Public Method Clear
        /// <summary>
        /// Removes all items and resets the position to the start of the history.
        /// </summary>
        public void Clear()
        {
            this.stack.Clear();
            this.StackPosition = -1;
            if (this.ItemsChanged != null)
                this.ItemsChanged(this, new EventArgs());
        }
        #endregion

        #region Public Method Put()
        /// <summary>
        /// Adds new item to the history (only unique items are preserved)
        /// </summary>
        /// <param name="cell"></param>
        public void Put(RangeWrapper cell)
        {
            for (int i = 0; i < this.Count; i++)
            {
                RangeWrapper cell2 = this.stack[i];
                if (cell2.FullAddress == cell.FullAddress)
                {
                    //Duplicate items are not added
                    return;
                }
            }

            // When full, the oldest entry is dropped so the newest always fits; the position is
            // not shifted to follow it.
            if (this.Count == this.limit)
            {
                this.stack.RemoveAt(0);
            }
            // Adding an entry leaves the position where it is, even when the entry lands after the
            // current one.
            this.stack.Add(cell);

            if (this.ItemsChanged != null)
                this.ItemsChanged(this, new EventArgs());
        }
        #endregion
        
        #region Public Method ForInternal

        /// <summary>
        /// The history item count
        /// </summary>
        public int Count
        {
            get
            {
                return this.stack.Count;
            }
        }

        /// <summary>
        /// Moves back in the stack the selected steps (one by default) and returns the cell at the
        /// new position
        /// </summary>
        /// <param name="steps"></param>
        /// <returns></returns>
        public RangeWrapper Back(int steps = 1)
        {
            this.StackPosition -= steps;
            // The setter already clamps the position, so this mainly guards an empty stack where
            // it becomes -1.
            if (this.stack.Count <= 0 || this.StackPosition >= this.stack.Count) return null;
            else return this.stack[this.StackPosition];
        }

        /// <summary>
        /// Moves forward in the stack the selected steps (one by default) and returns the cell at the
        /// new position
        /// </summary>
        /// <param name="steps"></param>
        /// <returns></returns>
        public RangeWrapper Forward(int steps = 1)
        {
            this.StackPosition += steps;
            if (this.stack.Count <= 0 || this.StackPosition >= this.stack.Count) return null;
            else return this.stack[this.StackPosition];
        }
        /// <summary>
        /// Gets an item at the selected position in the stack
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public RangeWrapper Get(int position)
        {
            if (this.stack.Count <= 0 || position < 0 || position >= this.stack.Count) return null;
            else return this.stack[position];
        } 
        /// <summary>
        /// Collects all history items before the current position, nearest first
        /// </summary>
        /// <returns></returns>
        public List<RangeWrapper> GetBackItems()
        {
            List<RangeWrapper> result = new List<RangeWrapper>();

            for (int i = this.StackPosition - 1; i >= 0; i--)
            {
                result.Add(this.stack[i]);
            }
            return result;
        }

        /// <summary>
        /// Collects all history items after the current position in the history stack
        /// </summary>
        /// <returns></returns>
        public List<RangeWrapper> GetForwardItems()
        {
            List<RangeWrapper> result = new List<RangeWrapper>();

            for (int i = this.StackPosition + 1; i < this.Count; i++)
            {   
                result.Add(this.stack[i]);
            }
            return result;
        } 
         
    #endregion

    #endregion //Class
    }
}

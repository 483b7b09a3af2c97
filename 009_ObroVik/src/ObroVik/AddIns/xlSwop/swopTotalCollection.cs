/*
 * Accumulates totals of cell values grouped by color. Each TotalCollectionItem holds one color and
 * color index plus five accumulators derived from TotalItem. AddItem on FontTotalCollection or
 * BackgroundTotalCollection reads a cell's value, then finds or creates the item whose Color
 * equals the font or interior color and feeds the value to all five accumulators. TotalCollection
 * keeps its items in a CollectionBase list and sets each item's back-reference on insert, so
 * disposing an item removes it from the collection it was last added to.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ObroVik;
using ObroVik.XL;
using ObroVik.MSO;
using Microsoft.Office.Interop.Excel;


namespace ObroVik.AddIns.xlSwop
{
    /// <summary>
    /// Base accumulator: value starts at 0, and firstAdd lets subclasses seed value from their
    /// first input.
    /// </summary>
    abstract class TotalItem
    {
        protected double value;

        internal abstract void AddValue(double value);

        internal double Value
        {
            get { return value; }
        }

        protected bool firstAdd = true;
    }

    class SumTotalItem : TotalItem
    {
        internal override void AddValue(double value)
        {
            this.value += value;
        }

    }

	class CountTotalItem : TotalItem
	{
		internal override void AddValue(double value)
		{
			// Counts calls and ignores the value passed.
			this.value++;
		}
	
	}

	class AvgTotalItem : TotalItem
	{
		protected double sum;
		protected double count;
		
		internal override void AddValue(double value)
		{
			sum += value;
			count++;
			// Recomputed from the running sum after every input: 2, 4 and 9 give 15 / 3 = 5.
			// Before any input the value stays 0.
			this.value = sum/count;
		}
	
	}

	class MaxTotalItem : TotalItem
	{
		internal override void AddValue(double value)
		{
			// The first input replaces the initial 0, so all-negative inputs work: -5 then -2
			// gives -2, where a comparison with 0 would have kept 0.
			if (firstAdd)
			{
				this.value = value;
				firstAdd = false;
			}
			else
			{
				if (value > this.value)
				{
					this.value = value;
				}
			}

		}
	
	}

	class MinTotalItem : TotalItem
	{
		internal override void AddValue(double value)
		{
			// Seeded the same way, so inputs 2 then 7 give 2 rather than the initial 0.
			if (firstAdd)
			{
				this.value = value;
				firstAdd = false;
			}
			else
			{
				if (value < this.value)
				{
					this.value = value;
				}
			}
		}
	
	}

    class TotalCollection : CollectionBase
    {
		private bool disposed = false;

        public TotalCollection()
            : base()
        {
        }
        public TotalCollection(int capacity)
        {
        }

		/// <summary>
		/// Destructor for the TotalCollection class.
		/// </summary>
		~TotalCollection()
		{
			Dispose();
		}

		/// <summary>
		/// Disposes allocated resources.
		/// </summary>
		public void Dispose()
		{
			// The disposed flag makes every call after the first, including the one from the
			// finalizer, do nothing.
			if (!disposed) 
			{
				disposed = true;
                if (this.Count > 0) { this.Clear(); }
				GC.SuppressFinalize(this);
			}
		}
		
		/// <summary>
		/// Items are shared, not cloned, and each Add into the copy points the item's collection at
		/// the copy through OnInsertComplete.
		/// </summary>
		public TotalCollection Copy() 
		{
			TotalCollection CList = new TotalCollection();
			foreach (TotalCollectionItem item in this.List) 
			{
				CList.Add(item);
			}
			return CList;
		}

        /// <summary>
        /// Clears entries
        /// </summary>
        public new void Clear()
        {
            
            // Disposing an item removes it from its owning collection, which may be a copy, so the
            // item is also removed from this list, which shrinks List and ends this loop.
            while (this.List.Count > 0)
            {
                TotalCollectionItem item = this[0];
                item.Dispose();
                // If the item is still in this list after Dispose, this removes it, so the loop
                // always moves on to the next item.
                this.Remove(item);
            }
            base.Clear();
        }

        /// <summary>
        /// Returns the formItem item at the specified index
        /// </summary>
        /// <param name="index">An Integer value for the object element index</param>
        public TotalCollectionItem this[int index]
        {
            get
            {
                return (TotalCollectionItem)this.List[index];
            }
        }

        /// <summary>
        /// Adds an item to the collection
        /// </summary>
        /// <param name="formsItem">Collection entry</param>
        public TotalCollectionItem Add(TotalCollectionItem formsItem)
        {
            // A duplicate is returned without being added again, so Add places an item in the list
            // at most once.
            if (this.List.Contains(formsItem))
            {
                return (formsItem);
            }

            if (this.List.Add(formsItem) >= 0)
            {
                return (formsItem);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// Deletes a record by its index number
        /// </summary>
        /// <param name="index">An integer value as an index number</param>
        public void RemoveAt(int index)
        {
            this.List.RemoveAt(index);
        }

        public int IndexOf(TotalCollectionItem formsItem)
        {
            return (this.List.IndexOf(formsItem));
        }

        public bool Contains(object formsItem)
        {
            return (this.List.Contains(formsItem));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            // Sets the back-reference that the item's Dispose uses to remove itself.
            if (value is TotalCollectionItem)
            {
                ((TotalCollectionItem)value).SetCollection((TotalCollection)this);
            }
        }

        /// <summary>
        /// Removes a TotalCollectionItem from the collection
        /// </summary>
        public void Remove(TotalCollectionItem formsItem)
        {
            if (this.List.IndexOf(formsItem) != -1)
            {
                this.List.Remove(formsItem);
            }
        }
    }

	class FontTotalCollection:TotalCollection
	{
		internal void AddItem(Range Cell,Font f)
		{

		    double cur=0;
		    try
		     {
		        cur = Convert.ToDouble(Cell.get_Value(Type.Missing));
		     }
		    catch
		    {
		        cur=0;
		    }

			TotalCollectionItem findedItem = null;
            
            int ci = Convert.ToInt32(f.ColorIndex);
            int c = Convert.ToInt32(f.Color);

			// Matches by Color only; ColorIndex is recorded just once, when the item is created.
			for(int i=0;i<Count;i++)
			{
				if (this[i].Color == c)
				{
					findedItem = this[i];
				}
			}
			if (findedItem == null)
			{
				findedItem = new TotalCollectionItem();
				findedItem.ColorIndex = ci;
				findedItem.Color = c;

				Add(findedItem);
	
				
			}

			// Every cell goes to all five totals, zeros included: values 0, 5 and 7 in one font
			// color give Sum 12, Count 3, Avg 4, Min 0 and Max 7.
			findedItem.Sum.AddValue(cur);
			findedItem.Count.AddValue(cur);
			findedItem.Avg.AddValue(cur);
			findedItem.Max.AddValue(cur);
			findedItem.Min.AddValue(cur);


		}
	
	}

	class BackgroundTotalCollection:TotalCollection
	{
		internal void AddItem(Range Cell,Interior inter)
		{

		    double cur=0;
		    try
		     {
		        cur = Convert.ToDouble(Cell.get_Value(Type.Missing));
		     }
		    catch
		    {
		        cur=0;
		    }


		    // Unlike the font version, zero and unconvertible cells are left out: the same cells
		    // 0, 5 and 7 give Count 2, Avg 6 and Min 5, and a color that appears only on zero
		    // cells gets no item.
		    if(cur!=0)
		    {
			    TotalCollectionItem findedItem = null;
			    int ci = Convert.ToInt32(inter.ColorIndex);
			    int c = Convert.ToInt32(inter.Color);

			    for(int i=0;i<Count;i++)
			    {
				    if (this[i].Color == c)
				    {
					    findedItem = this[i];
				    }
			    }

			    if (findedItem == null)
			    {
				    findedItem = new TotalCollectionItem();
				    findedItem.ColorIndex = ci;
				    findedItem.Color = c;

				    Add(findedItem);
			    }

			    findedItem.Sum.AddValue(cur);
			    findedItem.Count.AddValue(cur);
			    findedItem.Avg.AddValue(cur);
			    findedItem.Max.AddValue(cur);
			    findedItem.Min.AddValue(cur);

		    }

          
		}
	}

    internal class TotalCollectionItem : Component
    {
        internal bool disposed = false;
		private TotalCollection collection = null;		
		private int colorIndex = 0;
		private int color = 0;
		private SumTotalItem sum;
		private CountTotalItem count;
		private AvgTotalItem avg;
		private MaxTotalItem max;
		private MinTotalItem min;
		private void InitializeComponent()
		{
		}
		/// <summary>
		/// Guarded by disposed, so removal from the collection and base disposal happen only once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				disposed = true;
				if (this.collection != null)
				{
					this.collection.Remove(this);
				}
				this.collection = null;
				base.Dispose(disposing);
			}
		}
		internal void SetCollection(TotalCollection collection)
		{
			this.collection = collection;
		}
		/// <summary>
		/// Each item gets fresh accumulators that start from 0.
		/// </summary>
		public TotalCollectionItem()
		{
			InitializeComponent();
			sum = new SumTotalItem();
			count = new CountTotalItem();
			avg = new AvgTotalItem();
			max = new MaxTotalItem();
			min = new MinTotalItem();
		}
		public TotalCollectionItem(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		//Properties
		public TotalCollection Collection
		{
			get
			{
				return this.collection;
			}
		}

		internal int ColorIndex
		{
			get
			{
				return this.colorIndex;
			}
			set
			{
				this.colorIndex = value;
			}
		}
		/// <summary>
		/// Color is the lookup key used by both AddItem methods.
		/// </summary>
		internal int Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}
		internal SumTotalItem Sum
		{
			get
			{
				return sum;
			}
		}

		internal CountTotalItem Count
		{
			get
			{
				return count;
			}
		}
		internal AvgTotalItem Avg
		{
			get
			{
				return avg;
			}
		}
		internal MaxTotalItem Max
		{
			get
			{
				return max;
			}
		}
		internal MinTotalItem Min
		{
			get
			{
				return min;
			}
		}


	}
}

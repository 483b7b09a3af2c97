/*
 * A binary search tree whose Add inserts each distinct value once and whose Find returns the node
 * holding an equal value, or null. BinarySearchTree only holds the root and passes calls to the
 * recursive node methods. Values smaller than a node go to its Right child and larger ones to its
 * Left, so Add and Find must keep the same direction.
 */
using System;

namespace ObroVik.AddIns.xlRandomFill
{
    class BinarySearchNode<T> where T : IComparable<T>
    {
        public BinarySearchNode<T> Left { get; set; }
        public BinarySearchNode<T> Right { get; set; }
        public T Value { get; }
        public BinarySearchNode(T value)
        {
            // Only reference types can be null here; for value types this check never throws.
            if (value == null)
            {
                throw new ArgumentException("Value cannot be null");
            }
            else
            {
                Value = value;
            }
        }

        /// <summary>
        /// Returns false for a value that compares equal to one already present, leaving the tree
        /// unchanged. For example, adding 5, 3 and 8 puts 3 under Right of 5 and 8 under Left.
        /// </summary>
        public bool Add(T value)
        {
            // compare values (want to try and descend children until base case is reached, if base case is hit then add the value)
            bool result;

            if (this.Value.CompareTo(value) == 0)
            {
                result = false;
            }
            else if (this.Value.CompareTo(value) > 0)
            {
                // add in the right child
                if (this.Right != null) { result = this.Right.Add(value); }
                else
                {
                    this.Right = new BinarySearchNode<T>(value);
                    result = true;
                }
            }
            else
            {
                // add in the left child
                if (this.Left != null) { result = this.Left.Add(value); }
                else
                {
                    this.Left = new BinarySearchNode<T>(value);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same path Add would take. With 5, 3 and 8 added, Find(8) goes from 5 to its
        /// Left node; Find(4) goes to 3, which has no Left, and returns null.
        /// </summary>
        public BinarySearchNode<T> Find(T value)
        {
            BinarySearchNode<T> findNode;
            if (this.Value.CompareTo(value) == 0) findNode = this;

            else if (this.Value.CompareTo(value) > 0)
            {
                if (this.Right != null) { findNode = this.Right.Find(value); }
                else findNode = null;
            }
            else
            {
                if (this.Left != null) { findNode = this.Left.Find(value); }
                else findNode = null;
            }

            return findNode;
        }
    }

    /// <summary>
    /// Binary search tree used for quick searches through data 
    /// </summary>
    class BinarySearchTree<T> where T : IComparable<T>
    {
        public BinarySearchNode<T> Root { get; private set; } // exposed functionality like goto left and right
        public BinarySearchTree() { }
        public bool Add(T value)
        {
            // The first Add creates the root, so an empty tree accepts any value.
            if (this.Root == null) 
            {
                this.Root = new BinarySearchNode<T>(value);
                return true;
            }
            return this.Root.Add(value);
        }

        public BinarySearchNode<T> Find(T value)
        {
            if (this.Root == null) return null;
            return this.Root.Find(value);
        }
    }
}

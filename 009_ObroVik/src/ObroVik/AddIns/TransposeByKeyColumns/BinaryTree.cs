/*
 * Keeps a self-balancing (AVL-style) binary search tree of non-null comparable values and reports
 * whether an added value was already present. BinaryTree holds the root and forwards to the node
 * methods; BinaryTreeNode.Add walks down, inserts a new leaf or stops at an equal value, then
 * rebalances one node. The ordering is inverted: a value smaller than the current node goes Right
 * and a larger one goes Left, and Find follows the same rule, so the two must change together.
 */
using System;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    class BinaryTreeNode<T> where T : IComparable<T>
    {
        public BinaryTreeNode<T> Left { get; set; }

        public BinaryTreeNode<T> Right { get; set; }

        public T Value { get; }

        /// <summary>
        /// Height of the subtree rooted here, counting this node as 1; getHeight counts a missing
        /// child as 0.
        /// </summary>
        byte height = 1;

        public BinaryTreeNode(T value)
        {
            if (value == null) throw new ArgumentException("Value cannot be null");
            this.Value = value;
        }

        /// <summary>
        /// Returns the stored value equal to value when one exists, and default(T) when a new leaf
        /// was added. Example: with a root holding 5, Add(7) gets a negative 5.CompareTo(7), so 7
        /// becomes the Left child and default is returned; a second Add(7) moves to that node, gets
        /// cmp 0, and returns the stored 7.
        /// </summary>
        public T Add(T value)
        {
            T ret = Value;
            BinaryTreeNode<T> node = this;
            BinaryTreeNode<T> parent = null;

            int cmp = Value.CompareTo(value);
            while (cmp != 0)
            {
                if (cmp > 0)
                {//current > value
                    if (node.Right != null)
                    {
                        parent = node;
                        node = node.Right;
                        // ret tracks the value of the node now being compared, so when the loop
                        // ends on cmp == 0 it holds the matching stored value.
                        ret = node.Value;

                        cmp = node.Value.CompareTo(value);
                        continue;
                    }
                    else
                    {
                        node.Right = new BinaryTreeNode<T>(value);
                    }
                }
                else
                {//current < value
                    if (node.Left != null)
                    {
                        parent = node;
                        node = node.Left;
                        ret = node.Value;

                        cmp = node.Value.CompareTo(value);
                        continue;
                    }
                    else
                    {
                        node.Left = new BinaryTreeNode<T>(value);
                    }
                }

                // Reached only after a new leaf was linked, so the caller learns that no equal
                // value existed.
                ret = default(T);
                break;
            }

            // Only the parent of the new node is rebalanced. The subtree that balance returns is
            // re-linked into its parent; the root itself is never rotated.
            if (parent == null) fixHeight(node);
            else if (parent.Right == node) parent.Right = balance(node);
            else parent.Left = balance(node);

            return ret;
        }

        public BinaryTreeNode<T> Find(T value)
        {
            int cmp = Value.CompareTo(value);
            if (cmp == 0)
            {
                return this;
            }
            else if (cmp > 0 && Right != null)
            {
                return Right.Find(value);
            }
            else if (cmp < 0 && Left != null)
            {
                return Left.Find(value);
            }

            return null;
        }


        byte getHeight(BinaryTreeNode<T> node)
        {
            return node == null ? (byte)0 : node.height;
        }

        /// <summary>
        /// Positive when the Right subtree is taller; balance rotates only when this is +2 or -2.
        /// </summary>
        int bfactor(BinaryTreeNode<T> node)
        {
            return getHeight(node.Right) - getHeight(node.Left);
        }

        void fixHeight(BinaryTreeNode<T> node)
        {
            byte hl = getHeight(node.Left);
            byte hr = getHeight(node.Right);
            node.height = (byte)((hl > hr ? hl : hr) + 1);
        }

        BinaryTreeNode<T> rotateRight(BinaryTreeNode<T> node) // правый поворот вокруг p
        {
            BinaryTreeNode<T> q = node.Left;
            node.Left = q.Right;
            q.Right = node;
            fixHeight(node);
            fixHeight(q);
            return q;
        }

        BinaryTreeNode<T> rotateLeft(BinaryTreeNode<T> node) // левый поворот вокруг q
        {
            BinaryTreeNode<T> q = node.Right;
            node.Right = q.Left;
            q.Left = node;
            fixHeight(node);
            fixHeight(q);
            return q;
        }

        /// <summary>
        /// Recomputes p's height, then rotates when its children's heights differ by 2. A child
        /// leaning the other way is rotated first, so that one rotation of p fixes the double
        /// imbalance. Returns the new subtree root, which the caller must link back in place of p.
        /// </summary>
        BinaryTreeNode<T> balance(BinaryTreeNode<T> p) // балансировка узла p
        {
            fixHeight(p);
            if (bfactor(p) == 2)
            {
                if (bfactor(p.Right) < 0)
                    p.Right = rotateRight(p.Right);
                return rotateLeft(p);
            }
            if (bfactor(p) == -2)
            {
                if (bfactor(p.Left) > 0)
                    p.Left = rotateLeft(p.Left);
                return rotateRight(p);
            }

            return p; // балансировка не нужна
        }

    }


    class BinaryTree<T> where T : IComparable<T>
    {

        public BinaryTreeNode<T> Root { get; private set; }

        public BinaryTree()
        {
        }

        public T Add(T value)
        {
            if (Root == null)
            {
                Root = new BinaryTreeNode<T>(value);
                return default(T);
            }

            return Root.Add(value);
        }

        public BinaryTreeNode<T> Find(T value)
        {
            return Root == null ? null : Root.Find(value);
        }


    }
}

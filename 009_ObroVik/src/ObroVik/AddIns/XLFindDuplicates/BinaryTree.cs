using System;

namespace ObroVik.AddIns.XLFindDuplicates {
	/// <summary>
	/// Binary search tree node used as a set; values that compare equal are stored once.
	/// </summary>
	internal class BinaryTreeNode<T> where T : IComparable<T> {
		public BinaryTreeNode<T> Left { get; set; }
		public BinaryTreeNode<T> Right { get; set; }
		public T Value { get; }

		public BinaryTreeNode(T value) {
			// A null value would make CompareTo fail later, so it is rejected here.
			if (value == null)
				throw new System.ArgumentException("Value cannot be null");

			Value = value;
		}

		/// <summary>
		/// Recursive form of Add; it calls the iterative Add for the child branches.
		/// </summary>
		public T Add1(T value) {
			int result;
			T retValue = Value;
			result = retValue.CompareTo(value);
			if (result == 0) {
				// we get already stored value
				return Value;
			} else if (result > 0) {
				// this value is greater then stored value, search in the right branch
				if (Right != null) {
					// Continue recursive search
					return Right.Add(value);
				}
				// Add the value to the right branch
				Right = new BinaryTreeNode<T>(value);
			} else {
				// this value is lower then stored value, search in the left branch
				if (Left != null) {
					// Continue recursive search
					return Left.Add(value);
				}
				// Add the value to left branch
				Left = new BinaryTreeNode<T>(value);
			}
			return default(T);
		}

		/// <summary>
		/// Returns the stored value that compares equal, or default(T) when the value was new and
		/// has been inserted. Callers tell a first sighting from a repeat by this result.
		/// </summary>
		public T Add(T value) {
			T result = Value;
			BinaryTreeNode<T> currNode = this;
			// Comparison is stored.CompareTo(new), so a positive result sends smaller values to
			// the right; Find must use the same direction.
			int comp = Value.CompareTo(value);
			// Iterative so a deep, unbalanced tree from sorted input cannot overflow the stack.
			while (comp != 0) {
				if (comp > 0) {
					// this value is greater then stored value, search in the right branch
					if (currNode.Right != null) {
						currNode = currNode.Right;
						result = currNode.Value;
						comp = currNode.Value.CompareTo(value);
					} else {
						// Add the value to the right branch
						currNode.Right = new BinaryTreeNode<T>(value);
						result = default(T);
						break;
					}
				} else {
					// this value is lower then stored value, search in the left branch
					if (currNode.Left != null) {
						currNode = currNode.Left;
						result = currNode.Value;
						comp = currNode.Value.CompareTo(value);
					} else {
						// Add the value to left branch
						currNode.Left = new BinaryTreeNode<T>(value);
						result = default(T);
						break;
					}
				}
			}
			return result;
		}

		public BinaryTreeNode<T> Find(T value) {
			int result = Value.CompareTo(value);
			if (result == 0) {
				// we are searching for current value
				return this;
			} else if (result > 0) {
				// this value is greater then stored value, search in the right branch
				if (Right != null) {
					// Continue recursive search
					return Right.Find(value);
				}
			} else {
				// this value is lower then stored value, search in the left branch
				if (Left != null) {
					// Continue recursive search
					return Left.Find(value);
				}
			}

			return null;
		}
	}

	internal class BinaryTree<T> where T : IComparable<T> {
		public BinaryTreeNode<T> Root { get; private set; }

		/// <summary>
		/// Returns default(T) for the first value, matching the "newly added" result of the node
		/// Add.
		/// </summary>
		public T Add(T value) {
			if (Root == null) {
				// tree is empty, this value is root
				Root = new BinaryTreeNode<T>(value);
				return default(T);
			}
			return Root.Add(value);
		}

		public BinaryTreeNode<T> Find(T value) {
			if (Root == null) {
				// tree is empty
				return null;
			}
			return Root.Find(value);
		}
	}
}

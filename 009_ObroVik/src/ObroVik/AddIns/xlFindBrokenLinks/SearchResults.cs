/*
 * Typed ArrayList of LinkItem results: the indexer casts stored items to LinkItem, and AddResult
 * appends one.
 */
namespace ObroVik.AddIns.xlFindBrokenLinks 
{
	#region SearchResults
	internal class SearchResults : System.Collections.ArrayList 
	{
		public new LinkItem this[int index] 
		{
			get 
			{ 
				return (LinkItem) base[index]; 
			}
			set 
			{ 
				base[index] = value; 
			}
		}
		
		public void AddResult(LinkItem value) 
		{
			base.Add(value);
		}
	}
	#endregion
}

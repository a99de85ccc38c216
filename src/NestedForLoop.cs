/*
 * Treats its ordered list of IndexList objects as the digits of an odometer, stepping through
 * every combination of one position from each list. Callers fill the lists through the IList
 * members, call Initialize, then loop while Continue is true, reading Index(depth) for each depth
 * and calling Increment at the end of each pass. Depth 0 changes fastest, and the last list is the
 * most significant digit, whose overflow ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

namespace Intel.DAL.Common.BinaryUtilities
{
    [Serializable]
    public class NestedForLoop : IList<IndexList>
    {
        List<IndexList> masterList;
        /// <summary>
        /// Current position within each list, one per depth; sized by Initialize, so lists added
        /// afterwards need another Initialize before iterating.
        /// </summary>
        int[] counters;
        /// <summary>
        /// Depth of the slowest-changing counter, -1 when there are no lists.
        /// </summary>
        int msbCounterIndex;
        /// <summary>
        /// Count of the last list as captured by Initialize; that counter reaching this value ends
        /// iteration.
        /// </summary>
        int msbCount;

        public NestedForLoop()
        {
            this.masterList = new List<IndexList>();
        }

        public NestedForLoop(IEnumerable<IndexList> lists)
        {
            this.masterList = new List<IndexList>(lists);
        }

        #region ICollection<IndexList> Members

        public void Add(IndexList list)
        {
            this.masterList.Add(list);
        }

        public void AddRange(IEnumerable<IndexList> lists)
        {
            this.masterList.AddRange(lists);
        }

        public void Clear()
        {
            this.masterList.Clear();
        }

        public bool Contains(IndexList item)
        {
            return this.masterList.Contains(item);
        }

        public void CopyTo(IndexList[] array, int arrayIndex)
        {
            this.masterList.CopyTo(array, arrayIndex);
        }

        public bool Remove(IndexList item)
        {
            return this.masterList.Remove(item);
        }

        public int Count
        {
            get { return this.masterList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable<IndexList> Members

        public IEnumerator<IndexList> GetEnumerator()
        {
            return this.masterList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.masterList.GetEnumerator();
        }

        #endregion

        #region IList<IndexList> Members

        public int IndexOf(IndexList item)
        {
            return this.masterList.IndexOf(item);
        }

        public void Insert(int index, IndexList item)
        {
            this.masterList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.masterList.RemoveAt(index);
        }

        public IndexList this[int index]
        {
            get { return this.masterList[index]; }
            set { this.masterList[index] = value; }
        }

        #endregion

        public void Initialize()
        {
            this.counters = new int[this.masterList.Count];
            this.msbCounterIndex = this.masterList.Count - 1;
            this.msbCount = this.msbCounterIndex  >= 0 ? this.masterList[this.msbCounterIndex].Count : 0;
        }

        public bool Continue()
        {
            // False straight away when there are no lists or the last list is empty.
            return this.msbCounterIndex >= 0 && counters[this.msbCounterIndex] < this.msbCount;
        }

        public void Increment()
        {
            int j;
            // Carries like an odometer: a counter that reaches its list's count is reset to 0 and
            // the next depth is bumped. The most significant counter is never reset, so it can
            // reach msbCount. Example: counts 2 and 3 step (0,0),(1,0),(0,1),(1,1),(0,2),(1,2),
            // then (0,3), where Continue turns false after 6 combinations.
            for (j=0; ; j++)
            {
                ++this.counters[j];

                if (this.counters[j] < this.masterList[j].Count || j == this.msbCounterIndex)
                {
                    break;
                }
                else
                {
                    this.counters[j] = 0;
                }
            }
        }

        public int Index(int depth)
        {
            // Passes this depth's counter through the list's GetNthIndex rather than returning the
            // counter itself.
            return this.masterList[depth].GetNthIndex(this.counters[depth]);
        }

        public override string ToString()
        {
            if (this.Count == 0)
            {
                return "()";
            }

            StringBuilder sb = new StringBuilder("(");
            for (int k=0; k<this.Count; ++k)
            {
                if (k > 0)
                {
                    sb.Append(",");
                }
                // Each list is wrapped in parentheses and the lists are joined by commas, e.g.
                // ((a),(b)) for two lists.
                sb.Append("(").Append(this.masterList[k].ToString()).Append(")");
            }
            sb.Append(")");
            return sb.ToString();
        }
    }
}

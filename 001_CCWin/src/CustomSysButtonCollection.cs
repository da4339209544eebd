/*
 * Keeps an ordered, growable list of CmSysButton items for a TalteNiaMain owner and exposes it
 * through the non-generic IList, ICollection and IEnumerable interfaces. Items live in a backing
 * array whose first m_count slots are in use. EnsureCapacity grows that array before any add or
 * insert. Add, AddRange and Insert set each new button's OwnerForm, and every operation that
 * changes the item count calls the owner's Invalidate. The explicit interface members check that
 * values are CmSysButton, then pass them to the typed public methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CCWin
{
    /// <summary>
    /// Dispose releases the buttons still held in the backing array, and guards so that later calls
    /// do nothing.
    /// </summary>
    public class CustomSysButtonCollection : IList, ICollection, IEnumerable, IDisposable
    {
        #region - 字段 -

        /// <summary>
        /// Stays null until the first add or insert, and goes back to null after Clear.
        /// </summary>
        private CmSysButton[] m_innerArray;
        /// <summary>
        /// Number of slots in use, from index 0; slots at or beyond this index are unused.
        /// </summary>
        private int m_count;
        private TalteNiaMain m_owner;   //父级控件
        private bool m_isDisposed;

        #endregion

        #region - 构造 -

        /// <summary>
        /// The owner is stored, not checked; Add, Remove, Insert and Clear all call Invalidate on
        /// it, so a null owner fails on the first change.
        /// </summary>
        public CustomSysButtonCollection(TalteNiaMain owner)
        {
            m_owner = owner;
        }

        #endregion

        #region - 属性 -

        public int Count
        {
            get { return m_count; }
        } 

        #endregion

        #region - 方法 -

        #region private

        /// <summary>
        /// Takes the number of extra items needed. The first allocation is at least 4 slots. Later,
        /// when count + min exceeds the length, the array grows to the larger of count + min and
        /// double the length: length 4, count 4, min 1 gives max(5, 8) = 8.
        /// </summary>
        private void EnsureCapacity(int min)
        {
            if (m_innerArray == null)
            {
                int capacity = Math.Max(min, 4);
                m_innerArray = new CmSysButton[capacity];
            }

            else if (m_count + min > m_innerArray.Length)
            {
                CmSysButton[] arrayButton = new CmSysButton[Math.Max(m_count + min, m_innerArray.Length * 2)];
                m_innerArray.CopyTo(arrayButton, 0);
                m_innerArray = arrayButton;
            }
        }

        #endregion

        #region public

        public int IndexOf(CmSysButton item)
        {
            // The search only covers the used slots, so the trailing slots are never matched.
            return m_innerArray == null ? -1 : Array.IndexOf(m_innerArray, item, 0, m_count);
        }

        public void Add(CmSysButton item)
        {
            if (item == null)
                throw new ArgumentNullException(AddButtonFlag.NullParam);

            if (m_innerArray == null || m_count + 1 > m_innerArray.Length)
                EnsureCapacity(1);

            // Capacity is made before the duplicate check, so adding a button already present may
            // still grow the array, but the button is not added twice.
            if (-1 != IndexOf(item))
                return;

            item.OwnerForm = m_owner;
            //在此添加项
            m_innerArray[m_count++] = item;

            m_owner.Invalidate();
        }

        public void AddRange(CmSysButton[] items)
        {
            if (items == null)
                throw new ArgumentNullException(AddButtonFlag.NullParam);

            // Capacity is reserved for the whole input at once, even though duplicates later in
            // the loop are skipped.
            if (m_innerArray == null || m_count + items.Length > m_innerArray.Length)
                EnsureCapacity(items.Length);

            try
            {
                foreach (CmSysButton button in items)
                {
                    if (button == null)
                        throw new ArgumentNullException(AddButtonFlag.NullParam);

                    // The check covers buttons added earlier in this same loop, so a repeated
                    // button in items is stored only once.
                    if (-1 != IndexOf(button))
                        continue;

                    button.OwnerForm = m_owner;
                    //在此添加项
                    m_innerArray[m_count++] = button;
                }
            }
            finally
            {
                // Runs even when a null element throws part way through; the buttons before it
                // stay added and the owner still redraws.
                m_owner.Invalidate();
            }
        }

        public void Remove(CmSysButton item)
        {
            int index = IndexOf(item);

            // Removing a button that is not in the list does nothing and does not redraw.
            if (-1 == index)
                return;

            RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= m_count)
                throw new IndexOutOfRangeException(AddButtonFlag.RangeMsg);

            //删除并重新排序
            for (int i = index; i < m_count - 1; i++)
                m_innerArray[i] = m_innerArray[i + 1];

            m_count--;
            // Clears the freed slot so the array drops its reference to the moved item.
            m_innerArray[m_count] = null;

            m_owner.Invalidate();
        }

        /// <summary>
        /// 对集合中的所有项进行移除。
        /// </summary>
        public void Clear()
        {
            m_count = 0;

            // Releases the array without disposing the buttons or resetting their OwnerForm; the
            // next add starts again at 4 slots.
            m_innerArray = null;

            m_owner.Invalidate();
        }

        /// <summary>
        /// 在特定的位置加入 CmSysButton 类型。
        /// </summary>
        public void Insert(int index, CmSysButton item)
        {
            // index equal to Count is allowed and appends at the end.
            if (index < 0 || index > m_count)
                throw new IndexOutOfRangeException(AddButtonFlag.RangeMsg);

            if (item == null)
                throw new ArgumentNullException(AddButtonFlag.NullParam);

            // Unlike Add, there is no duplicate check, so the same button can appear twice this
            // way.
            if (m_innerArray == null || m_count + 1 > m_innerArray.Length)
                EnsureCapacity(1);

            //升库
            for (int i = m_count; i > index; i--)
                m_innerArray[i] = m_innerArray[i - 1];

            item.OwnerForm = m_owner;
            //在此添加项
            m_innerArray[index] = item;

            m_count++;

            m_owner.Invalidate();
        }

        public bool Contains(CmSysButton item)
        {
            int index = IndexOf(item);
            if (index == -1)
                return false;

            return true;
        }

        public void CopyTo(Array array, int index)
        {
            if (array == null)
                throw new ArgumentNullException(AddButtonFlag.ArrayParm);

            // After Clear or before any add there is nothing to copy, and the target array is left
            // unchanged.
            if (m_innerArray != null)
                Array.Copy(m_innerArray, 0, array, index, m_count);
        }

        #endregion

        #region Explicit Interface
        /// <summary>
        /// 对象索引器，获取或设置序列中特定按钮。
        /// </summary>

        #region IList

        public CmSysButton this[int index]
        {
            get
            {
                if (index < 0 || index >= m_count)
                    throw new IndexOutOfRangeException(AddButtonFlag.RangeMsg);

                //返回集合中特定的项
                return m_innerArray[index];
            }
            
            set
            {
                if (index < 0 || index >= m_count)
                    throw new IndexOutOfRangeException(AddButtonFlag.RangeMsg);

                // The setter replaces the slot directly, without setting OwnerForm or redrawing
                // the owner.
                m_innerArray[index] = value;
            }
        }

        int IList.Add(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException(AddButtonFlag.ErrorMsg);

            Add((CmSysButton)value);

            // Returns the button's position; if the button was already present, this is its
            // existing index.
            return IndexOf((CmSysButton)value);
        }

        void IList.Clear()
        {
            Clear();
        }

        bool IList.Contains(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException(AddButtonFlag.ErrorMsg);

            return Contains((CmSysButton)value);
        }

        int IList.IndexOf(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException(AddButtonFlag.ErrorMsg);

            return IndexOf((CmSysButton)value);
        }

        void IList.Insert(int index, object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException(AddButtonFlag.ErrorMsg);

            Insert(index, (CmSysButton)value);
        } 

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        void IList.Remove(object value)
        {
            if (!(value is CmSysButton))
                throw new ArgumentException(AddButtonFlag.ErrorMsg);

            Remove((CmSysButton)value);
        }

        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set
            {
                if (!(value is CmSysButton))
                    throw new ArgumentException(AddButtonFlag.ErrorMsg);

                this[index] = (CmSysButton)value;
            }
        } 

        #endregion

        #region ICollection

        void ICollection.CopyTo(Array array, int index)
        {
            CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return m_count; }
        }

        bool ICollection.IsSynchronized
        {
            // Reports true, and SyncRoot returns the collection itself.
            get { return true; }
        }

        Object ICollection.SyncRoot
        {
            get { return this; }
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            {
                // The body runs lazily, so total is taken on the first MoveNext; items added after
                // that point are not yielded.
                int i = -1;
                int total = m_count;
                while (++i < total)
                    yield return m_innerArray[i];
            }
        }


        #endregion

        #region IDisposable

        /// <summary>
        /// 释放该集合使用的所有资源。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_isDisposed) return;

            if (disposing)
            {
                // Walks the whole backing array, not just the used slots; freed slots were set to
                // null by RemoveAt, so only the stored buttons are disposed.
                if (m_innerArray != null && m_innerArray.Length > 0)
                {
                    var array = m_innerArray;
                    for (int i = 0; i < array.Length; i++)
                    {
                        var item = array[i];
                        if (item != null)
                            item.Dispose();
                    }
                }
            }

            // Set whether or not disposing is true, so a second call returns early.
            m_isDisposed = true;
        }

        #endregion

        #endregion

        #endregion

    }
}

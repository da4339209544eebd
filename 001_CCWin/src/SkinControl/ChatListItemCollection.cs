using System;
using System.Collections.Generic;
using System.Collections;

namespace CCWin.SkinControl
{
    public class ChatListItemCollection : IList
    {
        int size;
        ChatListItem[] items;
        ChatListBox ownerChatListBox;
        public int Count { get { return this.size; } }
        public ChatListItemCollection(ChatListBox owner)
        {
            this.ownerChatListBox = owner;
        }

        void EnsureCapacity(int range)
        {
            if (this.items != null)
            {
                if (this.size + range > this.items.Length)
                {
                    ChatListItem[] newArray = new ChatListItem[Math.Max((this.size + range), this.items.Length * 2)];
                    this.items.CopyTo(newArray, 0);
                    this.items = newArray;
                }

            }
            else
            {
                this.items = new ChatListItem[Math.Max(range, 4)];
            }
        }


        public int IndexOf(ChatListItem item)
        {
            if (items == null)
            {
                return -1;
            }
            return Array.IndexOf(items, item, 0, size);
        }

        public void Add(ChatListItem item)
        {
            if (item != null)
            {

                EnsureCapacity(1);

                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = this.ownerChatListBox;
                    items[size++] = item;
                    ownerChatListBox.Invalidate();
                }

            }
            else
            {
                throw new ArgumentNullException("item");
            }
        }


        public void AddRange(ChatListItem[] items)
        {
            if (items != null)
            {
                EnsureCapacity(items.Length);
                try
                {
                    foreach (ChatListItem item in items)
                    {
                        if (item != null)
                        {

                            if (-1 == IndexOf(item))
                            {
                                item.OwnerChatListBox = this.ownerChatListBox;
                                this.items[size++] = item;
                            }

                        }
                        else
                        {
                            throw new ArgumentNullException("item");
                        }
                    }
                }
                finally
                {
                    ownerChatListBox.Invalidate();
                }
            }
            else
            {
                throw new ArgumentNullException("items");
            }
        }


        public void Remove(ChatListItem item)
        {
            int index = IndexOf(item);
            if (index != -1)
            {
                RemoveAt(index);

            }
        }

        public void RemoveAt(int index)
        {
            if ((index < 0) || (index >= this.size))
            {
                throw new IndexOutOfRangeException("index");
            }
            else
            {
                int i = index;

                if (i < this.size)
                {
                    while (i < this.size - 1)
                    {
                        this.items[i] = this.items[i + 1];
                        i++;
                    }
                    this.size--;
                }

                ownerChatListBox.Invalidate();
            }
        }

        public void Clear()
        {
            this.size = 0;
            this.items = null;

            ownerChatListBox.Invalidate();
        }

        public void Insert(int index, ChatListItem item)
        {
            if ((index < 0) || (index > size))
            {
                throw new IndexOutOfRangeException("index");

            }
            else
            {
                if (item != null)
                {

                    EnsureCapacity(1);
                    int i = this.size;
                    while (i > index)
                    {
                        this.items[i] = this.items[i - 1];
                        --i;
                    }
                    item.OwnerChatListBox = this.ownerChatListBox;
                    this.items[index] = item;
                    this.size++;

                    ownerChatListBox.Invalidate();

                }
                else
                {
                    throw new ArgumentNullException("item");
                }
            }
        }

        public bool Contains(ChatListItem item)
        {
            return IndexOf(item) != -1;
        }

        public void CopyTo(Array array, int index)
        {
            if (array != null)
            {
                if (items != null)
                {
                    Array.Copy(items, 0, array, index, size);
                }
            }
            else
            {
                throw new ArgumentNullException("array");
            }
        }



        public ChatListItem this[int index]
        {
            get
            {
                if ((index < 0) || (index >= this.size))
                {
                    throw new IndexOutOfRangeException("index");
                }
                else
                {
                    return this.items[index];
                }

            }
            set
            {

                if ((index >= 0) && (index < size))
                {
                    items[index] = value;
                }
                else
                {
                    throw new IndexOutOfRangeException("index");
                }
            }
        }

        #region IList Interface
        int IList.Add(object value)
        {
            if (!(value is ChatListItem))
            {
                throw new ArgumentException("value");
            }
            this.Add((ChatListItem)value);
            return this.IndexOf((ChatListItem)value);
        }

        void IList.Clear()
        {
            this.Clear();
        }

        // Summary:
        //     Determines if the collection contains a ChatListItem.
        //
        // Parameters:
        //   value:
        //     The System.Object to search for.
        //
        // Returns:
        //     true if the collection contains the specified item; otherwise, false.
        //
        // Exceptions:
        //   System.ArgumentException:
        //     value is not a ChatListItem.
        bool IList.Contains(object value)
        {
            if (!(value is ChatListItem))
            {
                throw new ArgumentException("value");
            }
            return Contains((ChatListItem)value);
        }

        //
        // Summary:
        //     Determines the index of a specified item in the collection.
        //
        // Parameters:
        //   value:
        //     The System.Object to search for.
        //
        // Returns:
        //     The index of the value parameter if found in the collection; otherwise, -1.
        //
        // Exceptions:
        //   System.ArgumentException:
        //     value is not a ChatListItem.
        int IList.IndexOf(object value)
        {
            if (!(value is ChatListItem))
            {
                throw new ArgumentException("value");
            }
            return IndexOf((ChatListItem)value);
        }

        // Summary:
        //     Inserts an item into the collection at a specified indexed location.
        //
        // Parameters:
        //   index:
        //     The zero-based index at which to insert value.
        //
        //   value:
        //     The System.Object to insert.
        //
        // Exceptions:
        //   System.ArgumentException:
        //     value is not a ChatListItem.
        void IList.Insert(int index, object value)
        {
            if (!(value is ChatListItem))
            {
                throw new ArgumentException("value");
            }
            Insert(index, (ChatListItem)value);
        }

        //
        // Summary:
        //     Gets a value indicating whether the collection has a fixed size.
        //
        // Returns:
        //     Always false.
        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }
        //
        // Summary:
        //     Gets a value indicating whether the collection is read-only.
        //
        // Returns:
        //     Always false.
        bool IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }
        //
        // Summary:
        //     Removes the item from the collection.
        //
        // Parameters:
        //   value:
        //     The System.Object to remove from the collection.
        //
        // Exceptions:
        //   System.ArgumentException:
        //     value is not a ChatListItem.
        void IList.Remove(object value)
        {
            if (!(value is ChatListItem))
            {
                throw new ArgumentException("value");
            }
            Remove((ChatListItem)value);
        }

        //
        // Summary:
        //     Removes an item from the specified indexed location in the collection.
        //
        // Parameters:
        //   index:
        //     The zero-based index of the item to remove.
        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }
        //
        // Summary:
        //     Gets or sets the element at the specified index.
        //
        // Parameters:
        //   index:
        //     The zero-based index of the element to get or set.
        //
        // Returns:
        //     The element at the specified index.
        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                if (!(value is ChatListItem))
                {
                    throw new ArgumentException("value");
                }
                this[index] = (ChatListItem)value;
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            this.CopyTo(array, index);
        }

        //
        // Summary:
        //     Gets the number of elements in the collection.
        //
        // Returns:
        //     The number of elements in the collection.
        int ICollection.Count
        {
            get
            {
                return this.Count;
            }
        }
        //
        // Summary:
        //     Gets a value indicating whether access to the collection is synchronized
        //     (thread-safe).
        //
        // Returns:
        //     true to indicate access to the collection is always synchronized (thread-safe);
        //     otherwise, false.
        bool ICollection.IsSynchronized
        {
            get
            {
                return true;
            }
        }
        //
        // Summary:
        //     Gets an object that can be used to synchronize access to the collection.
        //
        // Returns:
        //     An object that can be used to synchronize access to the collection.
        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }

        // Summary:
        //     Returns an enumerator that can be used to step through the collection.
        //
        // Returns:
        //     An enumerator that can be used to step through the collection.
        IEnumerator IEnumerable.GetEnumerator()
        {
            int count = size;
            for (int i = 0; i < count; ++i)
                yield return items[i];
        }
        #endregion
    }
}

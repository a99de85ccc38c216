/*
 * Keeps up to a maximum number of key/value pairs in a linked list ordered from most to least
 * recently used, with a dictionary from key to list node so a lookup finds its node without
 * walking the list. A write, or a read that hits, puts the entry at the front. A write of a new
 * key when the list is full evicts the tail first. Each method that changes the two structures
 * does so under a lock on the dictionary. Only the list is serialized, and the dictionary is
 * rebuilt from it after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// a size-limited cache that keeps the most recently used entries at the front
    /// </summary>
    [Serializable]
    public class MostRecentlyUsedCache<TKey, TValue>
    {
        int _MaximumCacheSize;
        /// <summary>
        /// Not serialized, and deserialization runs no constructor or field initializer, so this is
        /// null until _OnDeserialized recreates it; it is also the object every method locks on.
        /// </summary>
        [NonSerialized]
        Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _KeyToLinkedListNodeTable = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        /// <summary>
        /// Front is the most recently used entry and the tail is the next to be evicted; each key
        /// appears at most once because SetValue unlinks a key's old node before adding the new
        /// one.
        /// </summary>
        LinkedList<KeyValuePair<TKey, TValue>> _LinkListOfKeyValuePairs = new LinkedList<KeyValuePair<TKey, TValue>>();

        public MostRecentlyUsedCache(int MaximumCacheSize)
        {
            // Negative sizes clamp to 0. With 0 the cache still holds one entry: eviction runs
            // before the add, so each new key replaces the previous one.
            _MaximumCacheSize = Math.Max(0, MaximumCacheSize);
        }

        [OnDeserialized()]
        internal void _OnDeserialized(StreamingContext context)
        {
            if (_KeyToLinkedListNodeTable == null)
            {
                _KeyToLinkedListNodeTable = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
            }
            // Walks front to back and re-registers each node under its key, restoring the lookup
            // table while the recency order stays as stored in the list.
            for (LinkedListNode<KeyValuePair<TKey, TValue>> node = _LinkListOfKeyValuePairs.First; node != null; node = node.Next)
            {
                _KeyToLinkedListNodeTable.Add(node.Value.Key, node);
            }
        }

        public bool TryGetValue(TKey Key, out TValue Value)
        {
            // when get a hit, move to front
            // if the node is gone, clean it out and return false
            bool bSucceeded = false;
            Value = default(TValue);
            lock (_KeyToLinkedListNodeTable)
            {
                if (_KeyToLinkedListNodeTable.ContainsKey(Key))
                {
                    LinkedListNode<KeyValuePair<TKey, TValue>> node = _KeyToLinkedListNodeTable[Key];
                    if (node != null)
                    {
                        bSucceeded = true;
                        Value = node.Value.Value;
                        // Skipped when the hit is already first, so reading the newest entry again
                        // leaves the order unchanged.
                        if ((_LinkListOfKeyValuePairs.Count > 1) && (_LinkListOfKeyValuePairs.First != node))
                        {
                            _LinkListOfKeyValuePairs.Remove(node);
                            _LinkListOfKeyValuePairs.AddFirst(node);
                        }
                    }
                    else
                    {
                        _KeyToLinkedListNodeTable.Remove(Key);
                    }
                }
            }
            return bSucceeded;
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> FindAll(Predicate<KeyValuePair<TKey, TValue>> Condition)
        {
            lock (_KeyToLinkedListNodeTable)
            {
                // ToList copies the matches while the lock is held, so the caller enumerates a
                // snapshot rather than the live list.
                return _LinkListOfKeyValuePairs.Where(Entry => Condition(Entry)).ToList();
            }
        }

        public void SetValue(KeyValuePair<TKey, TValue> kvp)
        {
            SetValue(kvp.Key, kvp.Value);
        }

        public void SetValue(TKey Key, TValue Value)
        {
            // The node is built before taking the lock, keeping the locked section short.
            LinkedListNode<KeyValuePair<TKey, TValue>> newNode = new LinkedListNode<KeyValuePair<TKey, TValue>>(new KeyValuePair<TKey, TValue>(Key, Value));
            lock (_KeyToLinkedListNodeTable)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> oldNode = null;
                // Replacing an existing key unlinks its old node, so the count does not grow and
                // nothing is evicted. Example: maximum 2, list [B, A]; SetValue(A) gives [A, B],
                // while SetValue(C) evicts A and gives [C, B].
                if (_KeyToLinkedListNodeTable.TryGetValue(Key, out oldNode))
                {
                    _LinkListOfKeyValuePairs.Remove(oldNode);
                }
                else if (_LinkListOfKeyValuePairs.Count >= _MaximumCacheSize)
                {
                    _RemoveLastUnLocked();
                }
                _KeyToLinkedListNodeTable[Key] = newNode;
                _LinkListOfKeyValuePairs.AddFirst(newNode);
            }
        }

        public void SetMaximumCacheSize(int i4CacheSize)
        {
            _MaximumCacheSize = Math.Max(0, i4CacheSize);
            if (_LinkListOfKeyValuePairs.Count > _MaximumCacheSize)
            {
                lock (_KeyToLinkedListNodeTable)
                {
                    // Evicts from the tail until the count fits; shrinking a 5-entry cache to 2
                    // drops the three least recently used entries.
                    while (_LinkListOfKeyValuePairs.Count > _MaximumCacheSize)
                    {
                        _RemoveLastUnLocked();
                    }
                }
            }
        }

        public void RemoveLast()
        {
            if (_LinkListOfKeyValuePairs.Count > 0)
            {
                lock (_KeyToLinkedListNodeTable)
                {
                    _RemoveLastUnLocked();
                }
            }
        }

        /// <summary>
        /// Callers must already hold the lock on the dictionary; does nothing on an empty list.
        /// </summary>
        void _RemoveLastUnLocked()
        {
            if (_LinkListOfKeyValuePairs.Count > 0)
            {
                // The key is read before unlinking, since Last refers to a different node after
                // RemoveLast.
                _KeyToLinkedListNodeTable.Remove(_LinkListOfKeyValuePairs.Last.Value.Key);
                _LinkListOfKeyValuePairs.RemoveLast();
            }
        }

        public void RemoveKey(TKey Key)
        {
            lock (_KeyToLinkedListNodeTable)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (_KeyToLinkedListNodeTable.TryGetValue(Key, out node))
                {
                    _LinkListOfKeyValuePairs.Remove(node);
                    _KeyToLinkedListNodeTable.Remove(Key);
                }
            }
        }

        public void RemoveAll(Predicate<KeyValuePair<TKey, TValue>> Condition)
        {
            // Pre-check outside the lock that avoids locking when nothing matches; the matches are
            // computed again under the lock below.
            IEnumerable<KeyValuePair<TKey, TValue>> itemsToRemove = this.FindAll(Condition);
            if (itemsToRemove.Count() > 0)
            {
                lock (_KeyToLinkedListNodeTable)
                {
                    // Lazy query, run again by each Count() and First() call, so every pass sees
                    // the list after the previous removal and the loop ends once no entry matches.
                    itemsToRemove = _LinkListOfKeyValuePairs.Where(Entry => Condition(Entry));
                    while (itemsToRemove.Count() > 0)
                    {
                        KeyValuePair<TKey, TValue> FirstItem = itemsToRemove.First();
                        _KeyToLinkedListNodeTable.Remove(FirstItem.Key);
                        // Removes by value, unlinking the first node whose pair is equal to this
                        // one under default equality.
                        _LinkListOfKeyValuePairs.Remove(FirstItem);
                    }
                }
            }
        }
        public void Clear()
        {
            lock (_KeyToLinkedListNodeTable)
            {
                _LinkListOfKeyValuePairs.Clear();
                _KeyToLinkedListNodeTable.Clear();
            }
        }
    }
}

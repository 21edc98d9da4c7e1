// Stand-in for the java.util collection interfaces and classes (ArrayList, LinkedList, HashMap, LinkedHashMap,
// HashSet, Properties...) over .NET collections, with Java's equals/hashCode semantics and null keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
    public interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
    }

    public interface ListIterator : Iterator
    {
        bool hasPrevious();
        object previous();
        void set(object o);
    }

    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public interface RandomAccess
    {
    }

    public interface Collection : java.lang.Iterable
    {
        int size();
        bool isEmpty();
        bool contains(object o);
        bool add(object o);
        bool remove(object o);
        bool addAll(Collection c);
        bool removeAll(Collection c);
        bool retainAll(Collection c);
        bool containsAll(Collection c);
        void clear();
        object[] toArray();
        object[] toArray(object[] a);
        bool equals(object o);
        int hashCode();
    }

    public interface List : Collection
    {
        object get(int index);
        object set(int index, object element);
        void add(int index, object element);
        object remove(int index);
        int indexOf(object o);
        int lastIndexOf(object o);
        List subList(int fromIndex, int toIndex);
        bool addAll(int index, Collection c);
    }

    public interface Set : Collection
    {
    }

    public interface Queue : Collection
    {
        bool offer(object o);
        object poll();
        object peek();
        object element();
        object remove();
    }

    public interface Deque : Queue
    {
        void addFirst(object o);
        void addLast(object o);
        object removeFirst();
        object removeLast();
        object getFirst();
        object getLast();
        object pollFirst();
        object pollLast();
        object peekFirst();
        object peekLast();
        void push(object o);
        object pop();
    }

    public interface Map
    {
        int size();
        bool isEmpty();
        bool containsKey(object key);
        bool containsValue(object value);
        object get(object key);
        object put(object key, object value);
        object remove(object key);
        void putAll(Map m);
        void clear();
        Set keySet();
        Collection values();
        Set entrySet();
        bool equals(object o);
        int hashCode();

        public interface Entry
        {
            object getKey();
            object getValue();
            object setValue(object value);
            bool equals(object o);
            int hashCode();
        }
    }

    internal static class JavaEquality
    {
        internal static bool Equal(object a, object b) => a == null ? b == null : a.Equals(b);

        internal static int Hash(object o) => o == null ? 0 : java.lang.Object.instancehelper_hashCode(o);

        internal static string Text(object o, object self) => ReferenceEquals(o, self) ? "(this Collection)" : java.lang.String.valueOf(o);
    }

    [Serializable]
    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }

    [Serializable]
    public class ConcurrentModificationException : java.lang.RuntimeException
    {
        public ConcurrentModificationException() { }
        public ConcurrentModificationException(string message) : base(message) { }
    }

    // Iterates a snapshot; remove() removes the last returned element from the source.
    internal sealed class SnapshotIterator : java.lang.Object, Iterator
    {
        /// <summary>
        /// The snapshot is taken when the iterator is made, so later changes to the source are
        /// neither seen nor detected. Java's HashMap and ArrayList iterators throw
        /// ConcurrentModificationException after such changes.
        /// </summary>
        private readonly object[] items;
        private readonly Action<object> remover;
        private int index;

        internal SnapshotIterator(object[] items, Action<object> remover) { this.items = items; this.remover = remover; }

        public bool hasNext() => index < items.Length;

        public object next()
        {
            if (index >= items.Length)
                throw new NoSuchElementException();
            return items[index++];
        }

        /// <summary>
        /// Calling remove twice without next passes the same element to the remover again. Java's
        /// iterators throw IllegalStateException on the second call.
        /// </summary>
        public void remove()
        {
            if (remover == null)
                throw new java.lang.UnsupportedOperationException();
            if (index == 0)
                throw new java.lang.IllegalStateException();
            remover(items[index - 1]);
        }
    }

    [Serializable]
    public abstract class AbstractCollection : java.lang.Object, Collection, IEnumerable
    {
        public abstract Iterator iterator();

        public abstract int size();

        public virtual bool isEmpty() => size() == 0;

        public virtual bool contains(object o)
        {
            for (Iterator it = iterator(); it.hasNext();)
            {
                if (JavaEquality.Equal(o, it.next()))
                    return true;
            }
            return false;
        }

        public virtual bool add(object o) => throw new java.lang.UnsupportedOperationException();

        public virtual bool remove(object o)
        {
            for (Iterator it = iterator(); it.hasNext();)
            {
                if (JavaEquality.Equal(o, it.next()))
                {
                    it.remove();
                    return true;
                }
            }
            return false;
        }

        public virtual bool addAll(Collection c)
        {
            bool changed = false;
            foreach (object o in c.toArray())
                changed |= add(o);
            return changed;
        }

        public virtual bool removeAll(Collection c)
        {
            bool changed = false;
            for (Iterator it = iterator(); it.hasNext();)
            {
                if (c.contains(it.next()))
                {
                    it.remove();
                    changed = true;
                }
            }
            return changed;
        }

        public virtual bool retainAll(Collection c)
        {
            bool changed = false;
            for (Iterator it = iterator(); it.hasNext();)
            {
                if (!c.contains(it.next()))
                {
                    it.remove();
                    changed = true;
                }
            }
            return changed;
        }

        public virtual bool containsAll(Collection c) => c.toArray().All(contains);

        public virtual void clear()
        {
            for (Iterator it = iterator(); it.hasNext();)
            {
                it.next();
                it.remove();
            }
        }

        public virtual object[] toArray()
        {
            var result = new List<object>();
            for (Iterator it = iterator(); it.hasNext();)
                result.Add(it.next());
            return result.ToArray();
        }

        public virtual object[] toArray(object[] a)
        {
            object[] items = toArray();
            object[] result = a.Length >= items.Length ? a : (object[])global::System.Array.CreateInstance(a.GetType().GetElementType(), items.Length);
            global::System.Array.Copy(items, result, items.Length);
            if (result.Length > items.Length)
                result[items.Length] = null;
            return result;
        }

        public override string toString() => "[" + string.Join(", ", toArray().Select(o => JavaEquality.Text(o, this))) + "]";

        public IEnumerator GetEnumerator()
        {
            for (Iterator it = iterator(); it.hasNext();)
                yield return it.next();
        }
    }

    [Serializable]
    public abstract class AbstractList : AbstractCollection, List
    {
        public abstract object get(int index);

        public virtual object set(int index, object element) => throw new java.lang.UnsupportedOperationException();

        public virtual void add(int index, object element) => throw new java.lang.UnsupportedOperationException();

        public virtual object remove(int index) => throw new java.lang.UnsupportedOperationException();

        public override bool add(object o)
        {
            add(size(), o);
            return true;
        }

        public virtual bool addAll(int index, Collection c)
        {
            foreach (object o in c.toArray())
                add(index++, o);
            return c.size() > 0;
        }

        public virtual int indexOf(object o)
        {
            for (int i = 0, n = size(); i < n; i++)
            {
                if (JavaEquality.Equal(o, get(i)))
                    return i;
            }
            return -1;
        }

        public virtual int lastIndexOf(object o)
        {
            for (int i = size() - 1; i >= 0; i--)
            {
                if (JavaEquality.Equal(o, get(i)))
                    return i;
            }
            return -1;
        }

        public override Iterator iterator() => new ListItr(this);

        public virtual ListIterator listIterator() => new ListItr(this);

        /// <summary>
        /// Returns a separate ArrayList copy, so writes to it never reach this list. Java's subList
        /// is a view backed by the list.
        /// </summary>
        public virtual List subList(int fromIndex, int toIndex)
        {
            var result = new ArrayList();
            for (int i = fromIndex; i < toIndex; i++)
                result.add(get(i));
            return result;
        }

        public override object[] toArray()
        {
            var result = new object[size()];
            for (int i = 0; i < result.Length; i++)
                result[i] = get(i);
            return result;
        }

        public override bool equals(object o)
        {
            if (ReferenceEquals(o, this))
                return true;
            if (!(o is List other) || other.size() != size())
                return false;
            for (int i = 0; i < size(); i++)
            {
                if (!JavaEquality.Equal(get(i), other.get(i)))
                    return false;
            }
            return true;
        }

        public override int hashCode()
        {
            int h = 1;
            foreach (object o in toArray())
                h = unchecked(31 * h + JavaEquality.Hash(o));
            return h;
        }

        internal static void CheckIndex(int index, int size)
        {
            if (index < 0 || index >= size)
                throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + size);
        }

        /// <summary>
        /// Reads the list by index on every call, so changes made between calls shift what it
        /// returns instead of raising ConcurrentModificationException as Java's list iterators do.
        /// </summary>
        private sealed class ListItr : java.lang.Object, ListIterator
        {
            private readonly AbstractList list;
            private int cursor;
            private int last = -1;

            internal ListItr(AbstractList list) { this.list = list; }

            public bool hasNext() => cursor < list.size();

            public object next()
            {
                if (cursor >= list.size())
                    throw new NoSuchElementException();
                last = cursor;
                return list.get(cursor++);
            }

            public bool hasPrevious() => cursor > 0;

            public object previous()
            {
                if (cursor <= 0)
                    throw new NoSuchElementException();
                last = --cursor;
                return list.get(cursor);
            }

            public void remove()
            {
                if (last < 0)
                    throw new java.lang.IllegalStateException();
                list.remove(last);
                cursor = last;
                last = -1;
            }

            public void set(object o)
            {
                if (last < 0)
                    throw new java.lang.IllegalStateException();
                list.set(last, o);
            }
        }
    }

    [Serializable]
    public class ArrayList : AbstractList, RandomAccess, java.lang.Cloneable, java.io.Serializable.__Interface
    {
        internal readonly List<object> items;

        public ArrayList() { items = new List<object>(); }

        public ArrayList(int initialCapacity)
        {
            if (initialCapacity < 0)
                throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
            items = new List<object>(initialCapacity);
        }

        public ArrayList(Collection c) { items = new List<object>(c.toArray()); }

        public override int size() => items.Count;

        public override object get(int index)
        {
            CheckIndex(index, items.Count);
            return items[index];
        }

        public override object set(int index, object element)
        {
            CheckIndex(index, items.Count);
            object old = items[index];
            items[index] = element;
            return old;
        }

        public override bool add(object o)
        {
            items.Add(o);
            return true;
        }

        public override void add(int index, object element)
        {
            if (index < 0 || index > items.Count)
                throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
            items.Insert(index, element);
        }

        public override object remove(int index)
        {
            CheckIndex(index, items.Count);
            object old = items[index];
            items.RemoveAt(index);
            return old;
        }

        public override bool remove(object o)
        {
            int index = indexOf(o);
            if (index < 0)
                return false;
            items.RemoveAt(index);
            return true;
        }

        public override bool addAll(Collection c)
        {
            object[] all = c.toArray();
            items.AddRange(all);
            return all.Length > 0;
        }

        public override void clear() => items.Clear();

        public override object[] toArray() => items.ToArray();

        public virtual object clone() => new ArrayList(this);

        public virtual void ensureCapacity(int capacity) { if (items.Capacity < capacity) items.Capacity = capacity; }

        public virtual void trimToSize() => items.TrimExcess();

    }

    /// <summary>
    /// Derives from ArrayList and so counts as ArrayList and RandomAccess in type tests, which
    /// Java's LinkedList does not. Operations at the front shift the backing list.
    /// </summary>
    [Serializable]
    public class LinkedList : ArrayList, Deque
    {
        public LinkedList() { }

        public LinkedList(Collection c) : base(c) { }

        public void addFirst(object o) => add(0, o);

        public void addLast(object o) => add(o);

        public object getFirst()
        {
            if (items.Count == 0) throw new NoSuchElementException();
            return items[0];
        }

        public object getLast()
        {
            if (items.Count == 0) throw new NoSuchElementException();
            return items[items.Count - 1];
        }

        public object removeFirst()
        {
            if (items.Count == 0) throw new NoSuchElementException();
            return remove(0);
        }

        public object removeLast()
        {
            if (items.Count == 0) throw new NoSuchElementException();
            return remove(items.Count - 1);
        }

        public object pollFirst() => items.Count == 0 ? null : remove(0);

        public object pollLast() => items.Count == 0 ? null : remove(items.Count - 1);

        public object peekFirst() => items.Count == 0 ? null : items[0];

        public object peekLast() => items.Count == 0 ? null : items[items.Count - 1];

        public bool offer(object o) => add(o);

        public object poll() => pollFirst();

        public object peek() => peekFirst();

        public object element() => getFirst();

        public object remove() => removeFirst();

        public void push(object o) => addFirst(o);

        public object pop() => removeFirst();

        public override object clone() => new LinkedList(this);
    }

    [Serializable]
    public abstract class AbstractSet : AbstractCollection, Set
    {
        public override bool equals(object o)
        {
            if (ReferenceEquals(o, this))
                return true;
            return o is Set other && other.size() == size() && containsAll(other);
        }

        public override int hashCode() => unchecked(toArray().Aggregate(0, (h, o) => h + JavaEquality.Hash(o)));
    }

    /// <summary>
    /// Backed by a LinkedHashMap, so iteration follows insertion order. Java's HashSet does not
    /// promise any order.
    /// </summary>
    [Serializable]
    public class HashSet : AbstractSet, java.lang.Cloneable, java.io.Serializable.__Interface
    {
        private readonly HashMap map;

        public HashSet() { map = new LinkedHashMap(); }

        /// <summary>
        /// The capacity and load factor are ignored with no checks. Java's HashSet throws
        /// IllegalArgumentException for a negative capacity or a non-positive load factor.
        /// </summary>
        public HashSet(int initialCapacity) : this() { }

        public HashSet(int initialCapacity, float loadFactor) : this() { }

        public HashSet(Collection c) : this() { addAll(c); }

        public override int size() => map.size();

        public override bool contains(object o) => map.containsKey(o);

        public override bool add(object o)
        {
            if (map.containsKey(o))
                return false;
            map.put(o, java.lang.Boolean.TRUE);
            return true;
        }

        public override bool remove(object o)
        {
            if (!map.containsKey(o))
                return false;
            map.remove(o);
            return true;
        }

        public override void clear() => map.clear();

        public override object[] toArray() => map.KeysArray();

        public override Iterator iterator() => new SnapshotIterator(map.KeysArray(), k => map.remove(k));

        public virtual object clone() => new HashSet(this);
    }

    [Serializable]
    public class LinkedHashSet : HashSet
    {
        public LinkedHashSet() { }

        public LinkedHashSet(Collection c) : base(c) { }
    }

    [Serializable]
    public abstract class AbstractMap : java.lang.Object, Map, IEnumerable
    {
        public abstract Set entrySet();

        public virtual int size() => entrySet().size();

        public virtual bool isEmpty() => size() == 0;

        public virtual bool containsKey(object key) => FindEntry(key) != null;

        public virtual bool containsValue(object value) => entrySet().toArray().Any(e => JavaEquality.Equal(((Map.Entry)e).getValue(), value));

        public virtual object get(object key) => FindEntry(key)?.getValue();

        public virtual object put(object key, object value) => throw new java.lang.UnsupportedOperationException();

        public virtual object remove(object key)
        {
            for (Iterator it = entrySet().iterator(); it.hasNext();)
            {
                var e = (Map.Entry)it.next();
                if (JavaEquality.Equal(key, e.getKey()))
                {
                    it.remove();
                    return e.getValue();
                }
            }
            return null;
        }

        public virtual void putAll(Map m)
        {
            foreach (Map.Entry e in m.entrySet().toArray())
                put(e.getKey(), e.getValue());
        }

        public virtual void clear() => entrySet().clear();

        public virtual Set keySet() => new KeyView(this);

        public virtual Collection values() => new ValueView(this);

        public virtual object getOrDefault(object key, object defaultValue) => containsKey(key) ? get(key) : defaultValue;

        public virtual object putIfAbsent(object key, object value)
        {
            object existing = get(key);
            return existing ?? put(key, value);
        }

        private Map.Entry FindEntry(object key)
        {
            foreach (Map.Entry e in entrySet().toArray())
            {
                if (JavaEquality.Equal(key, e.getKey()))
                    return e;
            }
            return null;
        }

        public override bool equals(object o)
        {
            if (ReferenceEquals(o, this))
                return true;
            if (!(o is Map other) || other.size() != size())
                return false;
            foreach (Map.Entry e in entrySet().toArray())
            {
                if (!other.containsKey(e.getKey()) || !JavaEquality.Equal(e.getValue(), other.get(e.getKey())))
                    return false;
            }
            return true;
        }

        public override int hashCode() => unchecked(entrySet().toArray().Aggregate(0, (h, e) => h + JavaEquality.Hash(e)));

        public override string toString() =>
            "{" + string.Join(", ", entrySet().toArray().Cast<Map.Entry>().Select(e => JavaEquality.Text(e.getKey(), this) + "=" + JavaEquality.Text(e.getValue(), this))) + "}";

        public IEnumerator GetEnumerator() => entrySet().toArray().GetEnumerator();

        [Serializable]
        public class SimpleEntry : java.lang.Object, Map.Entry
        {
            private readonly object key;
            private object value;

            public SimpleEntry(object key, object value) { this.key = key; this.value = value; }

            public object getKey() => key;

            public object getValue() => value;

            public virtual object setValue(object value)
            {
                object old = this.value;
                this.value = value;
                return old;
            }

            public override bool equals(object o) => o is Map.Entry e && JavaEquality.Equal(key, e.getKey()) && JavaEquality.Equal(value, e.getValue());

            public override int hashCode() => JavaEquality.Hash(key) ^ JavaEquality.Hash(value);

            public override string toString() => java.lang.String.valueOf(key) + "=" + java.lang.String.valueOf(value);
        }

        private sealed class KeyView : AbstractSet
        {
            private readonly AbstractMap map;

            internal KeyView(AbstractMap map) { this.map = map; }

            public override int size() => map.size();

            public override bool contains(object o) => map.containsKey(o);

            public override bool remove(object o)
            {
                if (!map.containsKey(o))
                    return false;
                map.remove(o);
                return true;
            }

            public override void clear() => map.clear();

            public override Iterator iterator() => new EntryPartIterator(map.entrySet().iterator(), true);
        }

        private sealed class ValueView : AbstractCollection
        {
            private readonly AbstractMap map;

            internal ValueView(AbstractMap map) { this.map = map; }

            public override int size() => map.size();

            public override void clear() => map.clear();

            public override Iterator iterator() => new EntryPartIterator(map.entrySet().iterator(), false);
        }

        // Keys or values of an entry iterator; remove() removes the entry.
        private sealed class EntryPartIterator : java.lang.Object, Iterator
        {
            private readonly Iterator entries;
            private readonly bool keys;

            internal EntryPartIterator(Iterator entries, bool keys) { this.entries = entries; this.keys = keys; }

            public bool hasNext() => entries.hasNext();

            public object next()
            {
                var e = (Map.Entry)entries.next();
                return keys ? e.getKey() : e.getValue();
            }

            public void remove() => entries.remove();
        }
    }

    // Hash map keeping insertion order (so it also serves as LinkedHashMap); null keys allowed.
    [Serializable]
    public class HashMap : AbstractMap, java.lang.Cloneable, java.io.Serializable.__Interface
    {
        private static readonly object NullKey = new object();
        private readonly Dictionary<object, LinkedListNode<Node>> index = new Dictionary<object, LinkedListNode<Node>>();
        private readonly LinkedList<Node> order = new LinkedList<Node>();

        public HashMap() { }

        /// <summary>
        /// The capacity and load factor are ignored. Java's HashMap rejects a negative capacity,
        /// and a load factor that is not positive, with IllegalArgumentException.
        /// </summary>
        public HashMap(int initialCapacity) { }

        public HashMap(int initialCapacity, float loadFactor) { }

        public HashMap(Map m) { putAll(m); }

        private static object Key(object key) => key ?? NullKey;

        public override int size() => index.Count;

        public override bool containsKey(object key) => index.ContainsKey(Key(key));

        public override object get(object key) => index.TryGetValue(Key(key), out var node) ? node.Value.getValue() : null;

        public override object put(object key, object value)
        {
            if (index.TryGetValue(Key(key), out var node))
                return node.Value.setValue(value);
            index[Key(key)] = order.AddLast(new Node(this, key, value));
            return null;
        }

        public override object remove(object key)
        {
            if (!index.TryGetValue(Key(key), out var node))
                return null;
            index.Remove(Key(key));
            order.Remove(node);
            return node.Value.getValue();
        }

        public override void clear()
        {
            index.Clear();
            order.Clear();
        }

        public override Set entrySet() => new EntryView(this);

        internal object[] KeysArray() => order.Select(n => n.getKey()).ToArray();

        /// <summary>
        /// Always builds a HashMap, so cloning a LinkedHashMap or Hashtable gives a HashMap. In
        /// Java the clone keeps the receiver's class.
        /// </summary>
        public virtual object clone() => new HashMap(this);

        private sealed class Node : SimpleEntry
        {
            /// <summary>
            /// The map argument is ignored; the node keeps only the key and value.
            /// </summary>
            internal Node(HashMap map, object key, object value) : base(key, value) { }
        }

        private sealed class EntryView : AbstractSet
        {
            private readonly HashMap map;

            internal EntryView(HashMap map) { this.map = map; }

            public override int size() => map.size();

            public override bool contains(object o) => o is Map.Entry e && map.containsKey(e.getKey()) && JavaEquality.Equal(map.get(e.getKey()), e.getValue());

            public override bool remove(object o)
            {
                if (!contains(o))
                    return false;
                map.remove(((Map.Entry)o).getKey());
                return true;
            }

            public override void clear() => map.clear();

            public override object[] toArray() => map.order.Cast<object>().ToArray();

            public override Iterator iterator() => new SnapshotIterator(toArray(), e => map.remove(((Map.Entry)e).getKey()));
        }
    }

    [Serializable]
    public class LinkedHashMap : HashMap
    {
        public LinkedHashMap() { }

        /// <summary>
        /// The capacity is ignored, and there is no access-order constructor as Java's
        /// LinkedHashMap has.
        /// </summary>
        public LinkedHashMap(int initialCapacity) { }

        public LinkedHashMap(Map m) : base(m) { }
    }

    /// <summary>
    /// Derives from HashMap here and so iterates in insertion order. Java's Hashtable derives from
    /// Dictionary and promises no order.
    /// </summary>
    [Serializable]
    public class Hashtable : HashMap, Map
    {
        public Hashtable() { }

        public Hashtable(int initialCapacity) { }

        public override object put(object key, object value)
        {
            if (key == null || value == null)
                throw new java.lang.NullPointerException();
            // Only put, get and remove take the lock. Java's Hashtable synchronizes its other
            // public methods too, such as containsKey, size and clear.
            lock (this)
                return base.put(key, value);
        }

        /// <summary>
        /// A null key returns null here, where Java's Hashtable get throws NullPointerException.
        /// </summary>
        public override object get(object key)
        {
            lock (this)
                return base.get(key);
        }

        /// <summary>
        /// A null key returns null here, where Java's Hashtable remove throws NullPointerException.
        /// </summary>
        public override object remove(object key)
        {
            lock (this)
                return base.remove(key);
        }
    }

    public static class Collections
    {
        public static readonly List EMPTY_LIST = new UnmodifiableList(new ArrayList());
        public static readonly Map EMPTY_MAP = new UnmodifiableMap(new HashMap());
        public static readonly Set EMPTY_SET = new UnmodifiableSet(new HashSet());

        public static List emptyList() => EMPTY_LIST;

        public static Map emptyMap() => EMPTY_MAP;

        public static Set emptySet() => EMPTY_SET;

        private sealed class UnmodifiableList : AbstractList
        {
            private readonly List list;

            internal UnmodifiableList(List list) { this.list = list; }

            public override object get(int index) => list.get(index);

            public override int size() => list.size();
        }

        private sealed class UnmodifiableSet : AbstractSet
        {
            private readonly Set set;

            internal UnmodifiableSet(Set set) { this.set = set; }

            public override int size() => set.size();

            public override bool contains(object o) => set.contains(o);

            public override Iterator iterator() => new SnapshotIterator(set.toArray(), null);
        }

        private sealed class UnmodifiableMap : AbstractMap
        {
            private readonly Map map;

            internal UnmodifiableMap(Map map) { this.map = map; }

            public override object get(object key) => map.get(key);

            public override bool containsKey(object key) => map.containsKey(key);

            public override int size() => map.size();

            public override object remove(object key) => throw new java.lang.UnsupportedOperationException();

            public override void clear() => throw new java.lang.UnsupportedOperationException();

            public override Set entrySet() => new UnmodifiableSet(map.entrySet());
        }
    }

    public static class Arrays
    {
        public static string toString(object[] a) => a == null ? "null" : "[" + string.Join(", ", a.Select(java.lang.String.valueOf)) + "]";

        public static string toString(byte[] a) => a == null ? "null" : "[" + string.Join(", ", a.Select(b => ((sbyte)b).ToString())) + "]";

        public static string toString(int[] a) => a == null ? "null" : "[" + string.Join(", ", a) + "]";

        public static bool equals(object[] a, object[] b) => a == b || (a != null && b != null && a.Length == b.Length && a.Zip(b, JavaEquality.Equal).All(x => x));

        public static bool equals(byte[] a, byte[] b) => a == b || (a != null && b != null && a.SequenceEqual(b));

    }

    public static class Objects
    {
        public static object requireNonNull(object obj)
        {
            if (obj == null)
                throw new java.lang.NullPointerException();
            return obj;
        }

        public static object requireNonNull(object obj, string message)
        {
            if (obj == null)
                throw new java.lang.NullPointerException(message);
            return obj;
        }

        public static bool equals(object a, object b) => JavaEquality.Equal(a, b);

        public static int hashCode(object o) => JavaEquality.Hash(o);

        public static string toString(object o) => java.lang.String.valueOf(o);

        public static string toString(object o, string nullDefault) => o == null ? nullDefault : java.lang.String.valueOf(o);

        public static bool isNull(object o) => o == null;

        public static bool nonNull(object o) => o != null;
    }
}

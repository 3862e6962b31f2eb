// Stand-in for ArcObjects (ESRI.ArcGIS.esriSystem): the array coclass, a growable list of objects.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    public interface IArray
    {
        int Count { get; }
        object get_Element(int index);
        /// <summary>The COM indexed property Element[index], as C# code written against the interop spells it.</summary>
        IndexedProperty<int, object> Element { get; }
        void Add(object unk);
    }

    public class ArrayClass : IArray
    {
        private readonly List<object> _items = new List<object>();

        public int Count { get { return _items.Count; } }

        public object get_Element(int index)
        {
            return _items[index];
        }

        public IndexedProperty<int, object> Element { get { return new IndexedProperty<int, object>(get_Element); } }

        public void Add(object unk)
        {
            _items.Add(unk);
        }
    }

    /// <summary>The coclass-interface spelling: new ESRI.ArcGIS.esriSystem.Array().</summary>
    public class Array : ArrayClass
    {
    }

    /// <summary>A read-only COM indexed property (C# cannot declare one on an interface).</summary>
    public sealed class IndexedProperty<TKey, TValue>
    {
        private readonly Func<TKey, TValue> _get;

        internal IndexedProperty(Func<TKey, TValue> get)
        {
            _get = get;
        }

        public TValue this[TKey key] { get { return _get(key); } }
    }
}

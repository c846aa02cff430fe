// A stand-in for Unity: UnityScript's Array, a JavaScript-like list, and the runtime services of its loops; Boo's duck typing.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(int capacity)
        {
            for (int i = 0; i < capacity; i++) items.Add(null);
        }

        public Array(params object[] items)
        {
            this.items.AddRange(items);
        }

        public object this[int index]
        {
            get => index < items.Count ? items[index] : null;
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public IEnumerator GetEnumerator() => new Enumerator(this);

        public override string ToString() => string.Join(",", items);

        internal class Enumerator : IEnumerator
        {
            private readonly Array array;
            private int index = -1;

            public Enumerator(Array array)
            {
                this.array = array;
            }

            public object Current
            {
                get => array[index];
                set => array[index] = value;
            }

            public bool MoveNext() => ++index < array.items.Count;

            public void Reset() => index = -1;
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

        // Writes the loop value back into the array.
        public static void Update(IEnumerator e, object value)
        {
            if (e is Array.Enumerator items) items.Current = value;
        }
    }
}

namespace Boo.Lang
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class DuckTypedAttribute : System.Attribute
    {
    }
}

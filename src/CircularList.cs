namespace JalsaTor
{
    /// <summary>
    /// A fixed-length ring of values with a cursor. Value is the element at the cursor, Next moves
    /// the cursor on and wraps at the end, and Count is how many slots have been filled (at most
    /// Length).
    /// </summary>
    class CircularList<T>
    {
        private readonly T[] items;
        private int cursor;
        private int count;

        public CircularList(int length)
        {
            items = new T[length];
        }

        public int Count
        {
            get { return count; }
        }

        public int Length
        {
            get { return items.Length; }
        }

        public T Value
        {
            get { return items[cursor]; }
            set
            {
                items[cursor] = value;
                // Writing to a slot not written before fills one more slot.
                if (count < items.Length && cursor >= count)
                {
                    count++;
                }
            }
        }

        public void Next()
        {
            cursor = (cursor + 1) % items.Length;
        }

        public void Clear()
        {
            System.Array.Clear(items, 0, items.Length);
            cursor = 0;
            count = 0;
        }

        public void SetAll(T value)
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = value;
            }
            count = items.Length;
        }
    }
}

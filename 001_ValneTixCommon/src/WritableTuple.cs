namespace ValneTix.Common
{
    /// <summary>
    /// A tuple consisting of two writable items
    /// </summary>
    /// <typeparam name="T1">Type of item 1</typeparam>
    /// <typeparam name="T2">Type of item 2</typeparam>
    public class WritableTuple<T1, T2>
    {
        /// <summary>
        /// Unlike System.Tuple, the items can be reassigned after construction.
        /// </summary>
        public WritableTuple(T1 val1, T2 val2)
        {
            this.Item1 = val1;
            this.Item2 = val2;
        }

        /// <summary>
        /// Item1 keeps the value it was given until it is set again.
        /// </summary>
        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }
    }

    /// <summary>
    /// A tuple consisting of three writable items
    /// </summary>
    /// <typeparam name="T1">Type of item 1</typeparam>
    /// <typeparam name="T2">Type of item 2</typeparam>
    /// <typeparam name="T3">Type of item 3</typeparam>
    public class WritableTuple<T1, T2, T3>
    {
        /// <summary>
        /// Same as the two-item form with a third settable item. Instances are compared by
        /// reference, not by their items.
        /// </summary>
        public WritableTuple(T1 val1, T2 val2, T3 val3)
        {
            this.Item1 = val1;
            this.Item2 = val2;
            this.Item3 = val3;
        }

        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }

        public T3 Item3 { get; set; }
    }

    /// <summary>
    /// A tuple consisting of four writable items
    /// </summary>
    /// <typeparam name="T1">Type of item 1</typeparam>
    /// <typeparam name="T2">Type of item 2</typeparam>
    /// <typeparam name="T3">Type of item 3</typeparam>
    /// <typeparam name="T4">Type of item 4</typeparam>
    public class WritableTuple<T1, T2, T3, T4>
    {
        /// <summary>
        /// Four-item form. Every item stays settable after construction.
        /// </summary>
        public WritableTuple(T1 val1, T2 val2, T3 val3, T4 val4)
        {
            this.Item1 = val1;
            this.Item2 = val2;
            this.Item3 = val3;
            this.Item4 = val4;
        }

        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }

        public T3 Item3 { get; set; }

        public T4 Item4 { get; set; }
    }

    /// <summary>
    /// A tuple consisting of five writable items
    /// </summary>
    /// <typeparam name="T1">Type of item 1</typeparam>
    /// <typeparam name="T2">Type of item 2</typeparam>
    /// <typeparam name="T3">Type of item 3</typeparam>
    /// <typeparam name="T4">Type of item 4</typeparam>
    /// <typeparam name="T5">Type of item 5</typeparam>
    public class WritableTuple<T1, T2, T3, T4, T5>
    {
        /// <summary>
        /// Five-item form. Every item stays settable after construction.
        /// </summary>
        public WritableTuple(T1 val1, T2 val2, T3 val3, T4 val4, T5 val5)
        {
            this.Item1 = val1;
            this.Item2 = val2;
            this.Item3 = val3;
            this.Item4 = val4;
            this.Item5 = val5;
        }

        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }

        public T3 Item3 { get; set; }

        public T4 Item4 { get; set; }

        public T5 Item5 { get; set; }
    }
}

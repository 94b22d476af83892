namespace ValneTix
{
    /// <summary>
    /// A value shown in a list or combo box under its display string.
    /// </summary>
    public class ItemInList<T>
    {
        public ItemInList(T value, string displayString)
        {
            Value = value;
            DisplayString = displayString;
        }

        public T Value { get; }

        public string DisplayString { get; set; }

        public override string ToString()
        {
            return DisplayString;
        }
    }
}

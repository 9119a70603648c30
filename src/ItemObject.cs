/*
 * Holds a string key paired with an arbitrary object value through read-write properties; only the
 * key drives text display and hashing.
 */
namespace SolveBex
{
    /// <summary>
    /// Klasa definiujaca obiekt rozsywajacy liste. Para /klucz-wartość/.
    /// </summary>
    public class ItemObject
    {
        private string key;
        private object valueOfKey;

        public ItemObject(string key, object valueOfKey)
        {
            this.key = key;
            this.valueOfKey = valueOfKey;
        }

        public ItemObject()
        {
            // The parameterless form stores empty strings in both fields, so the value starts as a
            // string rather than null.
            this.key = string.Empty;
            this.valueOfKey = string.Empty;
        }

        public override string ToString()
        {
            return this.key;
        }

        public override int GetHashCode()
        {
            // Hashing goes through ToString, so items with equal keys hash alike whatever their
            // values.
            return this.ToString().GetHashCode();
        }

        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public object ValueOfKey
        {
            get
            {
                return valueOfKey;
            }
            set
            {
                valueOfKey = value;
            }
        }
    }
}

namespace DrareRa.Core
{
    public static class Attributes
    {
        /// <summary>
        /// Gives an enum member the name and value it is stored under.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
        public class SerializationValue : Attribute
        {
            public string Name { get; }
            public object Value { get; }

            public SerializationValue(string name, int value)
            {
                Name = name;
                Value = value;
            }

            public SerializationValue(string name, bool value)
            {
                Name = name;
                Value = value;
            }
        }
    }
}

namespace DrareRa.Core
{
    /// <summary>
    /// Marks an enum member with the resource text that describes it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ResourceEnumAttribute : Attribute
    {
        public string Text { get; }

        public ResourceEnumAttribute(string text)
        {
            Text = text;
        }
    }
}

using System.ComponentModel;
using System.Globalization;
using DrareRa.Languages;
using Xunit;

namespace DrareRa.Tests
{
    public class LanguagesTests
    {
        // Named as the song model's enum so that its Enums keys (SongVerseTypes_*) apply.
        [TypeConverter(typeof(SongVerseTypesConverter))]
        public enum SongVerseTypes { Chorus, Unnamed }

        private class SongVerseTypesConverter : ResourceEnumConverter
        {
            public SongVerseTypesConverter() : base(typeof(SongVerseTypes), Enums.ResourceManager) { }
        }

        [Fact]
        public void ResourceStringsLoadByKey()
        {
            Assert.False(string.IsNullOrEmpty(BasicView.ResourceManager.GetString("AltText_NewObject", CultureInfo.InvariantCulture)));
            Assert.False(string.IsNullOrEmpty(MessageBoxes.ResourceManager.GetString("MsgBx_Option_Yes", CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void EnumDisplayTextComesFromTheEnumsResourcesByTypeAndMember()
        {
            // The key is <Type>_<Member>; a member without a key falls back to its name.
            Assert.Equal(Enums.SongVerseTypes_Chorus, ResourceEnumConverter.ConvertToString(SongVerseTypes.Chorus));
            Assert.Equal("Unnamed", ResourceEnumConverter.ConvertToString(SongVerseTypes.Unnamed));
            Assert.Equal(SongVerseTypes.Chorus, new SongVerseTypesConverter().ConvertFrom(Enums.SongVerseTypes_Chorus));
        }
    }
}

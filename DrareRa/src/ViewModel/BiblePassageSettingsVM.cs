/*
 * Edits the Bible passage defaults on working copies. The style and background are cloned from the
 * stored settings on first read, and SelectNum is copied into its field by the constructor.
 * Nothing reaches the stored BiblePassageSettings until UpdateSettings copies all three values
 * back.
 */
#region Using Directives

using DrareRa.DataStructures.Settings;

#endregion Using Directives

namespace DrareRa.ViewModel
{
	public class BiblePassageSettingsVM : BaseViewModel
	{
		private BiblePassageSettings bibleSettings;

		private BibleStyle defaultStyle;
		private BackgroundSettings defaultBackground;

		public BibleStyle DefaultStyle
		{
			get
			{
				// Cloned on first read and then reused, so edits collect in one copy; setting null
				// makes the next read clone the stored style again.
				return defaultStyle ??= (BibleStyle)bibleSettings.DefaultStyle.Clone();
			}
			set
			{
				if (defaultStyle == value)
				{
					return;
				}

				defaultStyle = value;

				OnPropertyChanged(nameof(DefaultStyle));
			}
		}

		public BackgroundSettings DefaultBackground
		{
			get
			{
				// Like the style, the background is read from a copy of the stored object, so
				// changes made inside it stay off the settings until they are saved.
				return defaultBackground ??= SongSettingsVM.CopyOf(bibleSettings.DefaultBackground);
			}
			set
			{
				if (defaultBackground == value)
				{
					return;
				}

				defaultBackground = value;

				OnPropertyChanged(nameof(DefaultBackground));
			}
		}

		private int selectNum;
		public int SelectNum
		{
			get
			{
				return selectNum;
			}
			set
			{
				if (selectNum == value)
				{
					return;
				}

				selectNum = value;

				OnPropertyChanged(nameof(SelectNum));
			}
		}

		public BiblePassageSettingsVM(BiblePassageSettings settings)
		{
			bibleSettings = settings;

			// Assigned to the field, so no PropertyChanged is raised during construction.
			selectNum = bibleSettings.SelectNum;
		}

		public void UpdateSettings()
		{
			// Reading the properties here clones any value never read before, so an untouched
			// style or background is written back as a copy of the stored one.
			bibleSettings.DefaultBackground = DefaultBackground;
			bibleSettings.DefaultStyle = DefaultStyle;

			bibleSettings.SelectNum = SelectNum;
		}
	}
}

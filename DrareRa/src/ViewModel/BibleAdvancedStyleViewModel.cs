/*
 * Edits the Bible-specific part of a style. SetStyle keeps a reference to the BibleStyle and loads
 * its values into the properties while applyingStyle is set. After that, each property change
 * writes straight into that style and calls the base's change hook, and a change of Bible also
 * calls the list-refresh hook. UpdateStyle copies the current values onto any given BibleStyle.
 */
using DrareRa.DataStructures.Database;
using DrareRa.DataStructures.Settings;

namespace DrareRa.ViewModel;

public class BibleAdvancedStyleViewModel: StyleAdvancedSettingsViewModel {


	private BibleStyle bibleStyle;
	/// <summary>
	/// True while SetStyle loads values, so loading neither writes back into the style nor calls
	/// the change hooks.
	/// </summary>
	private bool applyingStyle;

	private string bibleToUse;
	public string BibleToUse {
		get => bibleToUse;
		set {
			if (bibleToUse == value) {
				return;
			}
			bibleToUse = value;
			// Changing the Bible is the only edit here that also calls the list-refresh hook.
			if (!applyingStyle) {
				bibleStyle.BibleToUse = BibleToUse;
				onStyleChanged();
				onStyleChangedRequiringListRefresh();
			}
			OnPropertyChanged(nameof(BibleToUse));
		}
	}
	private bool showVerseNums;
	public bool ShowVerseNums {
		get => showVerseNums;
		set {
			if (showVerseNums == value) {
				return;
			}
			showVerseNums = value;
			if (!applyingStyle) {
				bibleStyle.VerseNums = ShowVerseNums;
				onStyleChanged();
			}
			OnPropertyChanged(nameof(ShowVerseNums));
		}
	}

	private PassageName passageName;
	public PassageName PassageName {
		get => passageName;
		set {
			if (passageName == value) {
				return;
			}
			passageName = value;
			if (!applyingStyle) {
				bibleStyle.Name = PassageName;
				onStyleChanged();
			}
			OnPropertyChanged(nameof(PassageName));
		}
	}

	private PassageNamePosition passageNamePosition;
	public PassageNamePosition PassageNamePosition {
		get => passageNamePosition;
		set {
			if (passageNamePosition == value) {
				return;
			}
			passageNamePosition = value;
			if (!applyingStyle) {
				bibleStyle.NamePosition = PassageNamePosition;
				onStyleChanged();
			}
			OnPropertyChanged(nameof(PassageNamePosition));
		}
	}

	private bool includeBibleName;
	public bool IncludeBibleName {
		get => includeBibleName;
		set {
			if (includeBibleName == value) {
				return;
			}
			includeBibleName = value;
			if (!applyingStyle) {
				bibleStyle.DisplayBibleName = IncludeBibleName;
				onStyleChanged();
			}
			OnPropertyChanged(nameof(IncludeBibleName));
		}
	}

	private bool enforceBibleName;
	public bool EnforceBibleName {
		get => enforceBibleName;
		set {
			if (enforceBibleName == value) {
				return;
			}
			enforceBibleName = value;
			// Turning enforcement on forces IncludeBibleName to true, which is written to the
			// style unless a style is being loaded. EnforceBibleName itself is not stored in the
			// style, and turning it off leaves IncludeBibleName as it is.
			if (enforceBibleName) {
				IncludeBibleName = true;
			}
			OnPropertyChanged(nameof(EnforceBibleName));
		}
	}

	private bool useShortName;
	public bool UseShortName {
		get => useShortName;
		set {
			if (useShortName == value) {
				return;
			}
			useShortName = value;
			if (!applyingStyle) {
				bibleStyle.UseShortName = UseShortName;
				onStyleChanged();
			}
			OnPropertyChanged(nameof(UseShortName));
		}
	}

	public System.Collections.IEnumerable BiblesInDatabase {
		get {
			// Builds a new list of the Bible database's items on each read.
			return DrareRaApp.Model.BibleDatabase.Items.Values.ToList();
		}
	}

	public System.Collections.IEnumerable LabelTypes {
		get {
			return Enum.GetValues(typeof(PassageName)).Cast<PassageName>();
		}
	}
	public System.Collections.IEnumerable LabelPositions {
		get {
			return Enum.GetValues(typeof(PassageNamePosition)).Cast<PassageNamePosition>();
		}
	}

	public BibleAdvancedStyleViewModel() {
		ShowStandaloneAdvancedSettings = true;
	}

	public override void SetStyle(Style style) {
		// The style passed in must be a BibleStyle; it is kept so that later property edits write
		// into it.
		bibleStyle = style as BibleStyle;
		applyingStyle = true;
		BibleToUse = bibleStyle.BibleToUse;
		ShowVerseNums = bibleStyle.VerseNums;
		PassageName = bibleStyle.Name;
		PassageNamePosition = bibleStyle.NamePosition;
		IncludeBibleName = bibleStyle.DisplayBibleName;
		UseShortName = bibleStyle.UseShortName;

		if (DrareRaApp.Model.BibleDatabase[bibleStyle.BibleToUse] != null) {
			EnforceBibleName = DrareRaApp.Model.BibleDatabase[bibleStyle.BibleToUse].EnforceCopyright;
		}
		applyingStyle= false;
	}

	/// <summary>
	/// Copies the current values onto the given style, which need not be the one passed to SetStyle
	/// but must be a BibleStyle.
	/// </summary>
	public override void UpdateStyle(Style style) {
		(style as BibleStyle).BibleToUse = BibleToUse;
		(style as BibleStyle).VerseNums = ShowVerseNums;
		(style as BibleStyle).Name = PassageName;
		(style as BibleStyle).NamePosition = PassageNamePosition;
		(style as BibleStyle).DisplayBibleName = IncludeBibleName;
		(style as BibleStyle).UseShortName = UseShortName;
	}
}

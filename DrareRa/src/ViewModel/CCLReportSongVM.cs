/*
 * Holds one song's row in a CCLI usage report: whether to report it, counts for print, digital,
 * record and translation use, its reported state and its numeric CCLI number. UpdateCCLNum derives
 * that number from the song's CcliNo text. Every other member is a change-notifying property.
 */
#region Using Directives

using DrareRa.Core;
using DrareRa.DataStructures.Database.Songs;
using System.Text.RegularExpressions;

#endregion Using Directives

namespace DrareRa.ViewModel
{
	public class CCLReportSongVM : BaseViewModel
	{
		private Song song;
		private string songCCLUniqueID = "";
		/// <summary>
		/// A new row starts marked for reporting with a digital count of 1 and all other counts at
		/// 0.
		/// </summary>
		private bool report = true;
		private bool songIDChecked;
		private int print;
		private int digital = 1;
		private int record;
		private int translation;
		private TriState reported;

		private long songCCLNum;

		public Song Song
		{
			get
			{
				return song;
			}
			set
			{
				if (value == song)
				{
					return;
				}

				song = value;

				OnPropertyChanged(nameof(Song));
			}
		}

		public string SongCCLUniqueID
		{
			get
			{
				return songCCLUniqueID;
			}
			set
			{
				if (songCCLUniqueID == value)
				{
					return;
				}

				songCCLUniqueID = value;

				OnPropertyChanged(nameof(SongCCLUniqueID));
			}
		}

		public bool Report
		{
			get
			{
				return report;
			}
			set
			{
				if (report == value)
				{
					return;
				}

				report = value;

				OnPropertyChanged(nameof(Report));
			}
		}

		public bool SongIDChecked
		{
			get
			{
				return songIDChecked;
			}
			set
			{
				if (songIDChecked == value)
				{
					return;
				}

				songIDChecked = value;

				OnPropertyChanged(nameof(SongIDChecked));
			}
		}

		public int Print
		{
			get
			{
				return print;
			}
			set
			{
				if (print == value)
				{
					return;
				}

				print = value;

				OnPropertyChanged(nameof(Print));
			}
		}

		public int Digital
		{
			get
			{
				return digital;
			}
			set
			{
				if (digital == value)
				{
					return;
				}

				digital = value;

				OnPropertyChanged(nameof(Digital));
			}
		}

		public int Record
		{
			get
			{
				return record;
			}
			set
			{
				if (record == value)
				{
					return;
				}

				record = value;

				OnPropertyChanged(nameof(Record));
			}
		}

		public int Translation
		{
			get
			{
				return translation;
			}
			set
			{
				if (translation == value)
				{
					return;
				}

				translation = value;

				OnPropertyChanged(nameof(Translation));
			}
		}

		public TriState Reported
		{
			get
			{
				return reported;
			}
			set
			{
				if (reported == value)
				{
					return;
				}

				reported = value;

				OnPropertyChanged(nameof(Reported));
			}
		}

		public long SongCCLNum
		{
			get
			{
				return songCCLNum;
			}
			set
			{
				if (songCCLNum == value)
				{
					return;
				}

				songCCLNum = value;

				OnPropertyChanged(nameof(SongCCLNum));
			}
		}

		/// <summary>
		/// Takes the first run of digits in CcliNo; for example, "CCLI #1234567" gives 1234567 and
		/// "12-34" gives 12. If the text is empty, has no digits or is too large for a long,
		/// SongCCLNum keeps its old value. Song must be set before the call.
		/// </summary>
		public void UpdateCCLNum()
		{
			if (!string.IsNullOrEmpty(Song.CcliNo))
			{
				Match match = Regex.Match(Song.CcliNo, @"\d+");

				if (match.Success && long.TryParse(match.Value, out long number))
				{
					SongCCLNum = number;
				}
			}
		}
	}
}

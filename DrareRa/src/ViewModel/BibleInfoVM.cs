/*
 * Holds display data for one Bible entry as bindable properties: id, name, file name, size,
 * thumbnail, purchase link and purchased state. Each setter ignores an unchanged value and raises
 * PropertyChanged for its own name. PurchaseLink also raises IsAvailableToPurchase, which is
 * derived from it.
 */
namespace DrareRa.ViewModel
{
	public class BibleInfoVM : BaseViewModel
	{
		/// <summary>
		/// Strings start empty rather than null, and the size starts at zero, so bindings read
		/// defined values before any setter runs.
		/// </summary>
		private string id = "";
		private string name = "";
		private string filename = "";
		private int filesize = 0;
		private string thumbnail = "";

		private string purchaseLink = "";
		private bool isPurchased = false;

		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				if (value == id)
				{
					return;
				}

				id = value;

				OnPropertyChanged(nameof(ID));
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (value == name)
				{
					return;
				}

				name = value;

				OnPropertyChanged(nameof(Name));
			}
		}

		public string Filename
		{
			get
			{
				return filename;
			}
			set
			{
				if (value == filename)
				{
					return;
				}

				filename = value;

				OnPropertyChanged(nameof(Filename));
			}
		}

		public int Filesize
		{
			get
			{
				return filesize;
			}
			set
			{
				if (value == filesize)
				{
					return;
				}

				filesize = value;

				OnPropertyChanged(nameof(Filesize));
			}
		}

		public string Thumbnail
		{
			get
			{
				return thumbnail;
			}
			set
			{
				if (value == thumbnail)
				{
					return;
				}

				thumbnail = value;

				OnPropertyChanged(nameof(Thumbnail));
			}
		}

		public bool IsAvailableToPurchase
		{
			get
			{
				// Has no backing field; for example, a link of "" or null gives false. Because of
				// this, only PurchaseLink's setter can announce a change.
				return !string.IsNullOrEmpty(PurchaseLink);
			}
		}

		public string PurchaseLink
		{
			get
			{
				return purchaseLink;
			}
			set
			{
				if (value == purchaseLink)
				{
					return;
				}

				purchaseLink = value;

				OnPropertyChanged(nameof(PurchaseLink));
				// Without this second notification, bound views would keep showing the old
				// purchase availability.
				OnPropertyChanged(nameof(IsAvailableToPurchase));
			}
		}

		public bool IsPurchased
		{
			get
			{
				return isPurchased;
			}
			set
			{
				if (value == isPurchased)
				{
					return;
				}

				isPurchased = value;

				OnPropertyChanged(nameof(IsPurchased));
			}
		}
	}
}

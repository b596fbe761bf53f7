using System;
namespace DrareRa.DataStructures
{
	/// <summary>
	/// Margins of a display area, as percentages of its size. Values are kept as given; nothing
	/// here clamps the range. Compared by value, as the styles that hold it expect.
	/// </summary>
	[Serializable]
	public class MarginsPercentage
	{
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        public MarginsPercentage()
        {
            this.Left = 0;
            this.Top = 0;
            this.Right = 0;
            this.Bottom = 0;
        }

        public MarginsPercentage(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public MarginsPercentage(double value)
        {
            this.Left = value;
            this.Top = value;
            this.Right = value;
            this.Bottom = value;
        }

		/// <summary>
		/// The margins in units of an area of the given size, e.g. Left 10 of a width of 800 is 80.
		/// </summary>
		public System.Windows.Thickness AbsoluteThickness(double width, double height)
		{
			return new System.Windows.Thickness(Left / 100 * width, Top / 100 * height, Right / 100 * width, Bottom / 100 * height);
		}

		/// <summary>
		/// Compares values, not references. Two nulls are equal, and null never equals a non-null.
		/// </summary>
		public static bool operator ==(MarginsPercentage x, MarginsPercentage y)
		{
			if (((object)x == null) && ((object)y == null))
			{
				return true;
			}
			if (((object)x == null) || ((object)y == null))
			{
				return false;
			}
			return (x.Left == y.Left) && (x.Top == y.Top) && (x.Right == y.Right && x.Bottom == y.Bottom);
		}
		public static bool operator !=(MarginsPercentage x, MarginsPercentage y)
		{
			return !(x == y);
		}

		public override bool Equals(object obj)
		{
			return obj is MarginsPercentage other && this == other;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Left, Top, Right, Bottom);
		}
	}
}

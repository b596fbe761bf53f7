/*
 * Stores four margin values for the older style format, with constructors for all zeros, for four
 * separate sides, or for one value on every side. The == operator compares the four values, and
 * ToFW3 copies them into the newer MarginsPercentage type.
 */
using System;
namespace DrareRa.DataStructures.FW2
{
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
		/// Both sides are cast to object so that the null checks do not call this operator again.
		/// Two nulls are equal, a single null is not, and otherwise all four sides must match
		/// exactly.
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
		public DrareRa.DataStructures.MarginsPercentage ToFW3()
		{
			return new DrareRa.DataStructures.MarginsPercentage(this.Left, this.Top, this.Right, this.Bottom);
		}
	}
}

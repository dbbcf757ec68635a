/*
 * Holds a maximum and an available seat count as two plain integer properties. Both start at zero,
 * and nothing here keeps Available between zero and Max.
 */
namespace App
{
    internal sealed class SeatLimits
    {
        // Fields.
        private int max;

        private int available;

        // Properties.
        internal int Max
        {
            get
            {
                return this.max;
            }

            set
            {
                this.max = value;
            }
        }

        internal int Available
        {
            get
            {
                return this.available;
            }

            set
            {
                this.available = value;
            }
        }
    }
}

/*
 * Event data holding a sheet's row and column counts, fixed at construction and passed through
 * without range checks.
 */
using System;

namespace BELMETRO.UI
{
    public class SheetSizeEventArgs : EventArgs
    {
        private readonly int cols;

        private readonly int rows;

        public int Rows
        {
            get
            {
                return this.rows;
            }
        }

        public int Cols
        {
            get
            {
                return this.cols;
            }
        }

        /// <summary>
        /// The constructor takes rows first and cols second, the reverse of the order the fields
        /// are declared in.
        /// </summary>
        public SheetSizeEventArgs(int rows, int cols)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.rows = rows;
            this.cols = cols;
        }
    }

}

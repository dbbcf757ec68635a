
/*
 * Holds a dense matrix of doubles as a jagged array with a fixed number of rows and columns. It is
 * created zero-filled from dimensions, or as an element-by-element copy of another matrix, and can
 * be scaled in place. Both constructors store the sizes before calling Initialize, which reads
 * them to allocate the rows.
 */
namespace AnalysisModelCreator
{
    public class GenMatrix
    {
        /// <summary>
        /// Indexed [row][column]; each row is a separate array of numCols entries.
        /// </summary>
        double[][] matrix;
        int numRows;
        int numCols;

        public GenMatrix(int numRows, int numCols)
        {
            this.numRows = numRows;
            this.numCols = numCols;
            this.Initialize();
        }

        /// <summary>
        /// Initialize allocates fresh row arrays, so later writes to src do not reach this matrix.
        /// </summary>
        public GenMatrix(GenMatrix src)
        {
            this.numRows = src.NumRows;
            this.numCols = src.NumColumns;
            this.Initialize();
            for (int i = 0; i < this.numRows; i++)
            {
                for (int j = 0; j < this.numCols; j++)
                {
                    this.matrix[i][j] = src.Matrix[i][j];
                }
            }
        }

        public int NumRows
        {
            get { return this.numRows; }
        }

        public int NumColumns
        {
            get { return this.numCols; }
        }

        /// <summary>
        /// Returns the live storage rather than a copy, so writes through it change this matrix.
        /// </summary>
        public double[][] Matrix
        {
            get { return this.matrix; }
        }

        /// <summary>
        /// Scales every element in place; for example m = 2 turns an entry 1.5 into 3.0.
        /// </summary>
        public void Multiply(double m)
        {
            for (int i = 0; i < this.numRows; i++)
            {
                for (int j = 0; j < this.numCols; j++)
                {
                    this.matrix[i][j] *= m;
                }
            }
        }


        public void WriteLine()
        {
            for (int i = 0; i < this.numRows; i++)
            {
                for (int j = 0; j < this.numCols; j++)
                {
                    string.Format("{0,8:0.000} ", this.matrix[i][j]);
                }
            }
        }

        /// <summary>
        /// Needs numRows and numCols set first, and replaces any storage already held.
        /// </summary>
        protected void Initialize()
        {
            matrix = new double[numRows][];
            for (int i = 0; i < this.numRows; i++)
            {
                this.matrix[i] = new double[numCols];
            }
            for (int i = 0; i < this.numRows; i++)
            {
                for (int j = 0; j < this.numCols; j++)
                {
                    matrix[i][j] = 0.0;
                }
            }
        }

    }
}

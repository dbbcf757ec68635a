namespace CI.Graph2D
{
    /// <summary>
    /// The smallest and largest value evaluated, with the point index (section) and case of each;
    /// the indices stay -1 until a value is evaluated.
    /// </summary>
    public class MinMax
    {
        public double Min { get; private set; } = double.MaxValue;
        public double Max { get; private set; } = double.MinValue;
        public int MinSec { get; private set; } = -1;
        public int MaxSec { get; private set; } = -1;
        public int MinCaseInx { get; private set; } = -1;
        public int MaxCaseInx { get; private set; } = -1;

        public void Evaluate(int section, double value, int caseIndex)
        {
            if (value < Min) { Min = value; MinSec = section; MinCaseInx = caseIndex; }
            if (value > Max) { Max = value; MaxSec = section; MaxCaseInx = caseIndex; }
        }
    }
}

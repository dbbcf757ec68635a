namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    using Pelvilor.DataModel.Snow;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Snow load results for different combinations.
    /// </summary>
    public class SnowLoadResultsPermAcc
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vm">Snow view model.</param>
        /// <param name="snowLoadResults">Snow load results.</param>
        /// <param name="snowLoadResultsAcc_1">First alternative snow load results.</param>
        /// <param name="snowLoadResultsAcc_2">Second alternative snow load results.</param>
        public SnowLoadResultsPermAcc(SnowViewModel vm, SnowLoadResults snowLoadResults, SnowLoadResults snowLoadResultsAcc_1, SnowLoadResults snowLoadResultsAcc_2)
        {
            // The main results are read without a null check, so they must be given; either
            // alternative may be null.
            this.SnowLoadResults = snowLoadResults;
            this.SnowLoadResultsAcc_1 = snowLoadResultsAcc_1;
            this.SnowLoadResultsAcc_2 = snowLoadResultsAcc_2;

            // The row count is the longest of the three purlin lists, so no case is cut short.
            // Example: main has 3 purlins, first alternative 5, second null, giving 5 rows.
            int k = this.SnowLoadResults.PurlinsSnowResult.Count;
            if (this.SnowLoadResultsAcc_1 != null)
            {
                k = Math.Max(k, this.SnowLoadResultsAcc_1.PurlinsSnowResult.Count);
            }

            if (this.SnowLoadResultsAcc_2 != null)
            {
                k = Math.Max(k, this.SnowLoadResultsAcc_2.PurlinsSnowResult.Count);
            }

            double distance = 0;
            for (int i = 0; i < k; i++) 
            {
                // Rows are numbered from 1. A missing alternative leaves its two loads at the
                // double default of zero.
                var r = new PurlinSnowResultPermAcc(vm);
                r.Index = i + 1;
                if (i < this.SnowLoadResults.PurlinsSnowResult.Count)
                {
                    r.Distance = this.SnowLoadResults.PurlinsSnowResult[i].Distance;
                    r.si_1 = this.SnowLoadResults.PurlinsSnowResult[i].si_1;
                    r.si_2 = this.SnowLoadResults.PurlinsSnowResult[i].si_2;
                    // Kept for padded rows, so they take the last main purlin's distance.
                    distance = r.Distance;
                }
                else
                {
                    // Rows past the end of the main list repeat its last purlin's loads and
                    // distance; in the example, rows 4 and 5 copy purlin 3. This indexing needs at
                    // least one main purlin whenever an alternative is longer.
                    r.si_1 = this.SnowLoadResults.PurlinsSnowResult[this.SnowLoadResults.PurlinsSnowResult.Count - 1].si_1;
                    r.si_2 = this.SnowLoadResults.PurlinsSnowResult[this.SnowLoadResults.PurlinsSnowResult.Count - 1].si_2;
                    r.Distance = distance;
                }

                if (this.SnowLoadResultsAcc_1 != null)
                {
                    if (i < this.SnowLoadResultsAcc_1.PurlinsSnowResult.Count)
                    {
                        r.si_1Acc1 = this.SnowLoadResultsAcc_1.PurlinsSnowResult[i].si_1;
                        r.si_2Acc1 = this.SnowLoadResultsAcc_1.PurlinsSnowResult[i].si_2;
                    }
                    else
                    {
                        // Same padding rule: a shorter first alternative repeats its last purlin's
                        // loads.
                        r.si_1Acc1 = this.SnowLoadResultsAcc_1.PurlinsSnowResult[this.SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1].si_1;
                        r.si_2Acc1 = this.SnowLoadResultsAcc_1.PurlinsSnowResult[this.SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1].si_2;
                    }
                }

                if (this.SnowLoadResultsAcc_2 != null)
                {
                    if (i < this.SnowLoadResultsAcc_2.PurlinsSnowResult.Count)
                    {
                        r.si_1Acc2 = this.SnowLoadResultsAcc_2.PurlinsSnowResult[i].si_1;
                        r.si_2Acc2 = this.SnowLoadResultsAcc_2.PurlinsSnowResult[i].si_2;
                    }
                    else
                    {
                        // Same padding rule for the second alternative.
                        r.si_1Acc2 = this.SnowLoadResultsAcc_2.PurlinsSnowResult[this.SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1].si_1;
                        r.si_2Acc2 = this.SnowLoadResultsAcc_2.PurlinsSnowResult[this.SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1].si_2;
                    }
                }

                this.PurlinsSnowResult.Add(r);
            }
        }

        /// <summary>Gets snow load results.</summary>
        public SnowLoadResults SnowLoadResults { get; }
        /// <summary>Gets first alternative snow load results.</summary>
        public SnowLoadResults SnowLoadResultsAcc_1 { get; }
        /// <summary>Gets second alternative snow load results.</summary>
        public SnowLoadResults SnowLoadResultsAcc_2 { get;}
        /// <summary>Gets or sets purlins snow load results.</summary>
        public List<PurlinSnowResultPermAcc> PurlinsSnowResult { get; set; } = new List<PurlinSnowResultPermAcc>();
        /// <summary>Gets or sets selected index.</summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Class for items containing snow load on a purlin.
        /// </summary>
        public class PurlinSnowResultPermAcc
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="vm">Snow view model.</param>
            public PurlinSnowResultPermAcc(SnowViewModel vm)
            {
                // Kept so the Selected setter can pass this row's distance back to the snow view
                // model.
                this.Vm = vm;
            }
            /// <summary>Gets or sets a row index.</summary>
            public int Index { get; set; }
            /// <summary>Gets or sets if row has been selected.</summary>
            public bool Selected
            {
                get
                {
                    return this.selected;
                }
                set
                {
                    this.selected = value;
                    // Only selecting notifies the view model; clearing the flag just stores it.
                    // Padded rows share the last main distance, so they select that same purlin.
                    if (value)
                    {
                        this.Vm.SelectPurlin(this.Distance);
                    }
                }
            }

            private bool selected;
            /// <summary>Gets or sets distance from building corner.</summary>
            public double Distance { get; set; }
            /// <summary>Gets or sets first design snow load on purlin.</summary>
            public double si_1 { get; set; }
            /// <summary>Gets or sets second design snow load on purlin.</summary>
            public double si_2 { get; set; }
            /// <summary>Gets or sets first design snow load on purlin, first alternative.</summary>
            public double si_1Acc1 { get; set; }
            /// <summary>Gets or sets second design snow load on purlin, first alternative.</summary>
            public double si_2Acc1 { get; set; }
            /// <summary>Gets or sets first design snow load on purlin, second alternative.</summary>
            public double si_1Acc2 { get; set; }
            /// <summary>Gets or sets second design snow load on purlin, second alternative.</summary>
            public double si_2Acc2 { get; set; }
            /// <summary>Gets snow view model.</summary>
            public SnowViewModel Vm { get; }
        }
    }
}

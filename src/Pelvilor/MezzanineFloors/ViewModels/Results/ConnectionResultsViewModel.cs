/*
 * Builds display view models for connection check results. ConnectionResultsViewModel wraps the
 * whole result set and turns each result into a ConnectionResultViewModel. That view model exposes
 * plates, bolts, welds, an overall status and a display name. Plate rows are ordered and labelled
 * from plate-name prefixes, and MemberNameConverter turns raw member codes into localized labels.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.MezzanineFloors;
using MyToolkit.Mvvm;
using MyToolkit.Messaging;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using static CI.Extension;
using System.Windows.Data;
using System;
using System.Globalization;
using System.Windows;
using ConModeler.ConnectionPlugIn;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;

namespace Pelvilor.MezzanineFloors.ViewModels.Results
{
    using Properties = Pelvilor.Resources.Properties;

	public class ConnectionResultsViewModel : ViewModelBase
    {
        ConnectionsResults results;

        public string Name { get; set; }

        public ConnectionsResults Results
        {
            get { return this.results; }
            set
            {
                this.results = value;
                // Select is deferred, so every enumeration of ViewModels creates fresh
                // ConnectionResultViewModel instances. A null value throws here, because
                // Enumerable.Select rejects a null source.
                this.ViewModels = results.Select(r => new ConnectionResultViewModel { Results = r });
                this.RaisePropertyChanged(() => this.Results);
            }
        }

        IEnumerable<ConnectionResultViewModel> viewModels;

        public IEnumerable<ConnectionResultViewModel> ViewModels
        {
            get { return this.viewModels; }
            set
            {
                // Notifies only when the reference changes; assigning the same sequence again
                // raises nothing.
                if (this.viewModels != value)
                {
                    this.viewModels = value;
                    this.RaisePropertyChanged(() => this.ViewModels);
                }
            }
        }
    }

    public class ConnectionResultViewModel : ViewModelBase
	{
        ConnectionResult results;

        public ConnectionResult Results
        {
            get { return this.results; }
            set
            {
                this.results = value;

                this.RaisePropertyChanged(() => this.Results);
            }
        }

        /// <summary>
        /// Rebuilt on every read with the current UI culture, so labels follow a language change
        /// the next time the view reads the property.
        /// </summary>
        public IEnumerable Plates => GetPlates(results, CultureInfo.CurrentUICulture);

        /// <summary>
        /// Row order is fixed: one column plate, one girder plate, every floor beam plate, every
        /// cleat, one fin plate, then one inserted plate. Groups with no matching plate add no row.
        /// </summary>
        internal static IEnumerable<PlateViewModel> GetPlates(ConnectionResult results, CultureInfo culture)
        {
            var result = new List<PlateViewModel>();
            var columnPlate = GetPlateViewModel(results.Results.Plates.Values, "COL", Properties.Resources.ResourceManager.GetString("MF_Column", culture));
            if (columnPlate != null)
                result.Add(columnPlate);

            var girderPlate = GetPlateViewModel(results.Results.Plates.Values, "G", Properties.Resources.ResourceManager.GetString("Girder", culture));
            if (girderPlate != null)
                result.Add(girderPlate);

            var membernameConverter = MemberNameConverter.Instance;
            var floorBeams = results.Results.Plates.Values
                    .Where(p => p.Name.StartsWith("FB"))
                    .Select(p => new PlateViewModel { Name = membernameConverter.Convert(p.Name, null, null, culture), P = p });
            result.AddRange(floorBeams);

            var cleats = results.Results.Plates.Values
                    .Where(p => p.Name.StartsWith("CL"))
                    .Select(p => new PlateViewModel { Name = membernameConverter.Convert(p.Name, null, null, culture), P = p });
            result.AddRange(cleats);

            var finPlate = GetPlateViewModel(results.Results.Plates.Values, "FIN", Properties.Resources.ResourceManager.GetString("MF_FinPlate", culture));
            if (finPlate != null)
                result.Add(finPlate);

            var insertedPlate = GetPlateViewModel(results.Results.Plates.Values, "IP", Properties.Resources.ResourceManager.GetString("MF_InsertedPlate", culture));
            if (insertedPlate != null)
                result.Add(insertedPlate);

            return result;
        }

        private static PlateViewModel GetPlateViewModel(IEnumerable<PlateCheckResData> source, string filter, string name)
        {
            // Picks only the most stressed plate whose name starts with the prefix. For example,
            // G1 at 120 and G2 at 150 give one row for G2, labelled with the given name. When
            // nothing matches, null comes back.
            var plate = source
                    .Where(p => p.Name.StartsWith(filter))
                    .MaxByOrDefault(p => p.MaxStress);

            if (plate == null)
                return null;

            return new PlateViewModel { Name = name, P = plate };
        }

        public System.Collections.IEnumerable Bolts => this.results.Results.Bolts.Values;

        public System.Collections.IEnumerable Welds => this.results.Results.Welds.Values;

        /// <summary>
        /// Zero summary checks count as a failure. Otherwise the status is true only when every
        /// summary check passes.
        /// </summary>
        public bool Status => this.results.Results.Summary.Values.Count == 0 ? false : this.results.Results.Summary.Values.All(s => s.CheckStatus);

        public string Name
        {
            // An assigned name wins. Otherwise the name is built from the Connection and JoinShort
            // resources with a one-based index, so ConnectionIndex 0 shows 1.
            get => this.name ?? $"{Properties.Resources.Connection} {Properties.Resources.JoinShort}{this.results.ConnectionIndex + 1}";
            set { this.name = value; }
        }

        string name;
	}

    public class PlateViewModel
    {
        /// <summary>
        /// Typed object because it holds either a resource string or converter output.
        /// </summary>
        public object Name { get; set; }
        public PlateCheckResData P { get; set; }
    }

    public class BoltsViewModel
    {
        public IEnumerable<BoltCheckResData> Items { get; set; }
    }

    class MemberNameConverter : IValueConverter
    {
        private static IValueConverter instance;

        /// <summary>
        /// Created on first use and then reused for every later call.
        /// </summary>
        public static IValueConverter Instance => MemberNameConverter.instance ?? (MemberNameConverter.instance = new MemberNameConverter());

        /// <summary>
        /// Ignores targetType and parameter, which GetPlates passes as null. Names matching no rule
        /// map to an empty string. A null or non-string value gets past the equality checks and
        /// then throws at s.Contains.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var s = value as string;
            if (s == "COL")
                return Properties.Resources.ResourceManager.GetString("MF_Column", culture);

            if (s == "G")
                return Properties.Resources.ResourceManager.GetString("Girder", culture);

            // Checked before the cleat rule, so a name containing both codes is labelled as a
            // floor beam. The suffix is everything after the first two characters: FB3 becomes the
            // floor beam label, a space and 3.
            if (s.Contains("FB"))
                return Properties.Resources.ResourceManager.GetString("FloorBeam", culture) + @" " + s.Substring("FB".Length);

            if (s.Contains("CL"))
            {
                if (s == "CL")
                    return Properties.Resources.ResourceManager.GetString("MF_Cleat", culture);
                // Takes only the single character after CL, then appends 1 or 2 for a trailing "
                // a" or " b": CL2 a becomes the cleat label, a space and 21.
                string name = Properties.Resources.ResourceManager.GetString("MF_Cleat", culture) + @" " + s.Substring("CL".Length, 1);

                if (s.EndsWith(" a"))
                    name += "1";
                else if (s.EndsWith(" b"))
                    name += "2";
                return name;
            }

            if (s == "FIN")
                return Properties.Resources.ResourceManager.GetString("MF_FinPlate", culture);

            if (s == "IP")
                return Properties.Resources.ResourceManager.GetString("MF_InsertedPlate", culture);

            return string.Empty;
        }

        /// <summary>
        /// One-way converter; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    /// <summary>
    /// The forces of the girder's joints as the editor binds them: each force's values (left
    /// ForceValue and ForceValue2, right ForceValue3 and ForceValue4) and its distance to the
    /// previous one, read and written by a property id that names the value and the force's index.
    /// </summary>
    public class LoadForcesCollection
    {
        private readonly List<double[]> forces = new List<double[]>();

        public int NumberOfForces => forces.Count;

        public static string GetPropertyId(LoadForcePropertyName property, int index)
        {
            return property + "_" + index.ToString(CultureInfo.InvariantCulture);
        }

        public double this[string propertyId]
        {
            get => Find(propertyId, out int index, out int value) ? forces[index][value] : 0;
            set
            {
                if (Find(propertyId, out int index, out int field))
                {
                    forces[index][field] = value;
                }
            }
        }

        public void Add(double distanceToPrevious, double value, double value2, double value3, double value4)
        {
            var force = new double[5];
            force[(int)LoadForcePropertyName.DistanceToPrevious] = distanceToPrevious;
            force[(int)LoadForcePropertyName.ForceValue] = value;
            force[(int)LoadForcePropertyName.ForceValue2] = value2;
            force[(int)LoadForcePropertyName.ForceValue3] = value3;
            force[(int)LoadForcePropertyName.ForceValue4] = value4;
            forces.Add(force);
        }

        /// <summary>
        /// Starts anew with <paramref name="count"/> forces (kept between the least and the most
        /// allowed), each of the given value at the given distance from the previous one.
        /// </summary>
        public void Init(int count, double value, double distanceToPrevious, int minCount, int maxCount)
        {
            Clear();
            for (int i = 0; i < Math.Min(Math.Max(count, minCount), maxCount); i++)
            {
                Add(distanceToPrevious, value, value, value, value);
            }
        }

        public void RemoveAt(int index) => forces.RemoveAt(index);

        public void Clear() => forces.Clear();

        private bool Find(string propertyId, out int index, out int field)
        {
            int split = propertyId.LastIndexOf('_');
            index = int.Parse(propertyId.Substring(split + 1), CultureInfo.InvariantCulture);
            field = (int)Enum.Parse(typeof(LoadForcePropertyName), propertyId.Substring(0, split));
            return index >= 0 && index < forces.Count;
        }
    }
}

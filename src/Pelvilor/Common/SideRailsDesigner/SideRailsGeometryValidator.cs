/*
 * Checks a side rails geometry against wall size, row height, cladding weight, stiffener angle,
 * weight group and strut rules, and collects each broken rule as an enum flag. Validate stores the
 * geometry, weight and cladding type in fields, clears the error set and runs the rule checks in
 * turn. It then wraps the set in a result together with a converter that keeps a reference to this
 * validator. The public query methods and the two stiffener properties read that stored state, so
 * they reflect the most recent Validate call, including when messages are built from an earlier
 * result.
 */
using System;
using System.Linq;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using CommonServiceLocator;
using System.Collections.Generic;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <inheritdoc cref="ISideRailsGeometryValidator" />
    public class SideRailsGeometryValidator : ISideRailsGeometryValidator
    {
        private const double Deg2Rad = Math.PI / 180;
        /// <summary>
        /// Angle limit in degrees; IsStiffenerValid converts it to radians before comparing.
        /// </summary>
        private const double MinimumStiffenerAngle = 25;
        /// <summary>
        /// Decimal places passed to the MathHelper comparisons of wall width and height.
        /// </summary>
        private const int DecimalPrecision = 3;
        private SideRailsGeometry _geometry;
        private double _claddingWeight;
        private WallCladdingType _claddingType;
        /// <summary>
        /// A set, so a rule broken in several sub-geometries is reported only once.
        /// </summary>
        private readonly HashSet<SideRailsGeometryValidatorErrors> _errors = new HashSet<SideRailsGeometryValidatorErrors>();


        /// <summary>
        /// Gets minimum count of stiffeners per part length
        /// </summary>
        public int MinimumNumberOfStiffenersPerPartLength { get; private set; }

        /// <summary>
        /// Gets part length used by the stiffeners rule
        /// </summary>
        public double StiffenersPartLength { get; private set; }

        /// <summary>
        /// Validates sideRails against defined rules
        /// </summary>
        public SideRailsGeometryValidatorResult Validate(SideRailsGeometry geometry, double claddingWeight, WallCladdingType claddingType)
        {
            _geometry = geometry;
            _claddingWeight = claddingWeight;
            _claddingType = claddingType;

            // The instance is reused across calls, so flags from the previous geometry must be
            // dropped first.
            _errors.Clear();
            ValidateDimensions();

            // Holes are gathered over all sub-geometries so that HasAHoleMessage is added only
            // once, after the loop.
            bool hasHole = false;
            foreach (var subGeometry in _geometry.SubGeometries)
            {
                hasHole = hasHole || subGeometry.SubRows.Any(x => x.IsHole);
                ValidateCladdingWeightRules(subGeometry);
            }

            if (hasHole)
                _errors.Add(SideRailsGeometryValidatorErrors.HasAHoleMessage);

            ValidateStiffenersAngles();
            ValidateWeightGroups();
            ValidateStruts();

            // Self-bearing cladding always gets this notice, whatever the other results are.
            if (claddingType == WallCladdingType.SelfBearing)
            {
                _errors.Add(SideRailsGeometryValidatorErrors.SelfBearingWeightTransfer);
            }

            // The converter holds this validator, so later Validate calls change the stiffener
            // figures that this result's messages print.
            return new SideRailsGeometryValidatorResult(new SideRailsGeometryValidatorErrorsConverter(_geometry, this, claddingWeight, claddingType), _errors);
        }

        /// <inheritdoc />
        public bool HasError(SideRailsGeometryValidatorErrors error)
        {
            return _errors.Contains(error);
        }

        /// <inheritdoc />
        public bool AreAllStiffenersValid(SideRailsSubRow subRow)
        {
            // Every column of the sub-row's sub-geometry must pass; a sub-geometry with no columns
            // passes.
            return subRow.SubGeometry.Columns.All(x => IsStiffenerValid(subRow, x));
        }

        /// <inheritdoc />
        public bool IsStiffenerValid(SideRailsSubRow subRow, SideRailsColumn column)
        {
            double width = column.Width;

            // The angle of the diagonal across the cell, from the row height stored in the last
            // validated geometry. For example, a 2 m row over a 4 m column gives about 26.6
            // degrees and passes, while a 5 m column gives about 21.8 degrees and fails.
            var stiffenerAngle = Math.Atan2(_geometry.Rows[subRow.Index].Height, width);
            return stiffenerAngle >= (MinimumStiffenerAngle * Deg2Rad);
        }

        /// <inheritdoc />
        public bool CanMakeAHole(SideRailsSubRow subRow)
        {
            SideRailsSubGeometry subGeometry = subRow.SubGeometry;
            // Index 0 never allows a hole.
            if (subRow.Index == 0) return false; //is first row

            bool holeUp = false, holeDown = false;

            // check hole up
            if (subRow.Index > 1)
                holeUp = subGeometry.SubRows[subRow.Index - 1].IsHole;

            // Check hole down
            if (subRow.Index < _geometry.RowCount - 1)
                holeDown = subGeometry.SubRows[subRow.Index + 1].IsHole;

            // A hole is allowed only when neither checked neighbour is already a hole.
            return !holeUp && !holeDown;
        }

        /// <inheritdoc />
        public bool IsRowHeightValid(SideRailsRow row)
        {
            // Both bounds are inclusive, so 0.5 and 4 are valid. The messages print the same
            // limits.
            return row.Height >= 0.5 && row.Height <= 4;
        }

        /// <inheritdoc />
        public bool IsColumnWidthValid(SideRailsColumn column)
        {
            return true;
        }

        private void ValidateDimensions()
        {
            // Wall width must stay within 3 to 14, compared at DecimalPrecision places.
            if (MathHelper.IsSmaller(_geometry.Width, 3, DecimalPrecision) ||
                MathHelper.IsLarger(_geometry.Width, 14, DecimalPrecision))
                _errors.Add(SideRailsGeometryValidatorErrors.WallWidthOutOfRange);

            // Wall height must stay within 2 to 20.
            if (MathHelper.IsSmaller(_geometry.Height, 2, DecimalPrecision) ||
                MathHelper.IsLarger(_geometry.Height, 20, DecimalPrecision))
                _errors.Add(SideRailsGeometryValidatorErrors.WallHeightOutOfRange);
            
            if (!_geometry.Rows.All(x => IsRowHeightValid(x)))
                _errors.Add(SideRailsGeometryValidatorErrors.RowHeightOutOfRange);
        }

        private void ValidateCladdingWeightRules(SideRailsSubGeometry subGeometry)
        {
            // Suspended cladding: a weight above 500 and up to 800 needs stiffeners in every
            // non-hole sub-row, and a weight above 800 is flagged as non-standard. Both cases stop
            // here.
            if (_claddingType == WallCladdingType.Suspended) // StandardCladding
            {
                if (500 < _claddingWeight && _claddingWeight <= 800)
                {
                    ValidateStiffenersAreEverywhere(subGeometry);
                    return;
                }
                if (_claddingWeight > 800)
                {
                    _errors.Add(SideRailsGeometryValidatorErrors.NonStandardCladding);
                    return;
                }
            }
            else // Self-bearing
            {
                // Any other cladding type follows the self-bearing rules. In this band the general
                // flag is always added, and the holes variant is added as well when a load above a
                // hole has an unstiffened sub-row.
                if (500 < _claddingWeight && _claddingWeight <= 800)
                {
                    foreach (var loading in subGeometry.Loads)
                    {
                        if (loading.AboveHole && !CheckStiffenersEverywhere(loading.SubRows))
                        {
                            _errors.Add(SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhereSelfBearingWithHoles);
                            break;
                        }
                    }

                    _errors.Add(SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhereSelfBearing);
                    return;
                }
                // Above 800 the non-standard flag is always added, and the holes variant is added
                // too when this sub-geometry has a hole.
                if (_claddingWeight > 800)
                {
                    var hasHoles = subGeometry.SubRows.Any(x => x.IsHole);
                    if (hasHoles)
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.NonStandardCladdingSelfBearingWithHoles);
                    }
                    _errors.Add(SideRailsGeometryValidatorErrors.NonStandardCladdingSelfBearing);
                    return;
                }   
            }

            // This point is reached only with a weight of 500 or less, so the count below ends up
            // at least 1 and the division cannot be by zero. Each sub-geometry that gets here
            // overwrites both properties.
            MinimumNumberOfStiffenersPerPartLength = 0;
            // Width 10 or less gives a 10 m part length; a wider wall gives 7.5 m.
            StiffenersPartLength = _geometry.Width <= 10 ? 10 : 7.5;

            if (_claddingWeight <= 150)
            {
                MinimumNumberOfStiffenersPerPartLength = 1;
            }
            else if (150 < _claddingWeight && _claddingWeight <= 500)
            {
                // For example, 400 / 150 = 2.67, which floors to 2 stiffeners per part length.
                MinimumNumberOfStiffenersPerPartLength = (int)Math.Floor(_claddingWeight / 150);
            }
            // Self-bearing cladding at this weight always gets MoreStiffenersRequired, on top of
            // the spacing checks below.
            if (_claddingType == WallCladdingType.SelfBearing)
            {
                _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequired);
            }
            // For example, a 12 m wall at 400 gives 7.5 / 2 = 3.75 as the largest allowed load
            // height between stiffeners.
            double maxStiffenerDistance = (StiffenersPartLength / MinimumNumberOfStiffenersPerPartLength);

            // Assumes every sub-geometry has at least one load.
            SideRailsLoads firstLoading = subGeometry.Loads[0];
            // With an eaves beam and suspended cladding, part of the first load's height is
            // credited up to the smaller of LoadingHeight and the allowed distance. For example,
            // with a distance of 5 and a LoadingHeight of 3, a stiffened 7 m load passes (7 − 3 =
            // 4) and an unstiffened 4 m load fails (4 > 3).
            if (_geometry.HasEavesBeam &&  _claddingType == WallCladdingType.Suspended)
            {
                if (firstLoading.HasStiffener && ((firstLoading.Height - Math.Min(subGeometry.LoadingHeight, maxStiffenerDistance)) > maxStiffenerDistance))
                {
                    if (firstLoading.AboveHole)
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequiredAboveHole);
                    }
                    else
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequired);
                    }
                }
                else if (!firstLoading.HasStiffener && firstLoading.Height > Math.Min(subGeometry.LoadingHeight,maxStiffenerDistance))
                {
                    if (firstLoading.AboveHole)
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequiredAboveHole);
                    }
                    else
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequired);
                    }
                }
            }
            else
            {
                // Without that credit, the first load needs a stiffener and a height no greater
                // than the allowed distance.
                if (!firstLoading.HasStiffener || firstLoading.Height > maxStiffenerDistance)
                {
                    if (firstLoading.AboveHole)
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequiredAboveHole);
                    }
                    else
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequired);
                    }
                }
            }

            

            // Every later load must be stiffened and no taller than the allowed distance. Loads
            // above a hole get their own flag.
            foreach (var loading in subGeometry.Loads.Skip(1)) // skip first because SubGeometry LoadingHeight is smaller or equal to one Height
            {
                if (!loading.HasStiffener || loading.Height > maxStiffenerDistance)
                {
                    if (loading.AboveHole)
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequiredAboveHole);
                    }
                    else
                    {
                        _errors.Add(SideRailsGeometryValidatorErrors.MoreStiffenersRequired);
                    }
                }
            }
        }

        private void ValidateStiffenersAreEverywhere(SideRailsSubGeometry subGeometry)
        {
            if (!CheckStiffenersEverywhere(subGeometry.SubRows))
                _errors.Add(SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhere);
        }

        /// <summary>
        /// Hole sub-rows count as satisfied, and an empty sequence returns true.
        /// </summary>
        private bool CheckStiffenersEverywhere(IEnumerable<SideRailsSubRow> subRows)
        {
            foreach (var subRow in subRows)
            {
                if (!subRow.IsHole && !subRow.IsStiffened)
                    return false;
            }

            return true;
        }

        private void ValidateStiffenersAngles()
        {
            // Only stiffened sub-rows are checked, each against every column of its own
            // sub-geometry.
            if (!_geometry.SubGeometries.SelectMany(x => x.SubRows).Where(x => x.IsStiffened).All(x => AreAllStiffenersValid(x)))
                _errors.Add(SideRailsGeometryValidatorErrors.InvalidStiffenersAngle);
        }

        private void ValidateWeightGroups()
        {
            // More than 8 loading group widths is over the limit; the converter prints the same 8.
            if (_geometry.SideRailsLoadingGroupsWidth.Count > 8)
                _errors.Add(SideRailsGeometryValidatorErrors.NumberOfSideRailsWeightGroupsOverLimit);
        }

        private void ValidateStruts()
        {
            // The allowed range depends on wall width, and the strut count is one less than the
            // column count.
            SideRailsHelpers.GetStrutsNumberRange(_geometry.Width, out int min, out int max);

            int strutsCount = _geometry.ColumnCount - 1;
            if (strutsCount < min || strutsCount > max)
                _errors.Add(SideRailsGeometryValidatorErrors.InvalidStrutCount);
        }
    }
}

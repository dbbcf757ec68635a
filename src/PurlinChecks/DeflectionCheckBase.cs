/*
 * Holds the helpers shared by the purlin deflection checks. It builds a ProfileResult whose
 * deflection limits come from the bay length, and turns load sets into CheckParameters for
 * ProfileCheckCalculator3. It also supplies fixed coefficient tables, chosen by strut or diagonal
 * count. The base class gets the Z-profile table for the design country. The class also holds an
 * Excel engine, a workbook and three worksheet references, which Dispose releases through
 * ReleaseResources; after the first call, later calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Syncfusion.XlsIO;

namespace PurlinChecks
{
    /// <summary>
    /// Слой, содержащий общие для всех классов методы
    /// </summary>
    internal abstract class DeflectionCheckBase : ProfileCheckBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Product data for the derived checks; it is set once in the constructor.
        /// </summary>
        protected readonly UniversalData universalData;

        /// <summary>
        /// These references point into the owned workbook and are set to null on release, so they
        /// cannot reach a closed workbook.
        /// </summary>
        protected IWorksheet ProfileSheet;
        protected IWorksheet ResultSheet;
        protected IWorksheet SummarySheet;

        /// <summary>
        /// Set at the end of ReleaseResources, whether or not a workbook was open, so a second
        /// Dispose returns at once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The engine and workbook are released together, but the release step checks only the
        /// workbook for null before disposing the engine.
        /// </summary>
        private ExcelEngine _excelEngine;
        private IWorkbook _workbook;

        #endregion

        #region Ctor

        /// <summary>
        ///     Создает новый экземпляр класса DeflectionCheckBase.
        /// </summary>
        /// <param name="universalData">Данные об изделии.</param>
        /// <param name="country">Страна проектирования, определяет таблицу профилей.</param>
        protected DeflectionCheckBase(UniversalData universalData, CountryCode country)
            : base(ProfilesZ.GetInstance(country))
        {
            // The base constructor has already received ProfilesZ.GetInstance(country), so the
            // profile table depends on the country given here, not on universalData.
            this.universalData = universalData;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calls ReleaseResources with true; the shown release logic behaves the same for either
        /// argument.
        /// </summary>
        public void Dispose()
        {
            ReleaseResources(true);
        }

        /// <summary>
        /// Минимальный прогиб по норме или СП
        /// </summary>
        internal static double GetDeflectionLimit(UniversalData data, MemberData member)
        {
            // RU17 and RuMos take DeflectionLimit2 and every other country code takes
            // DeflectionLimit. For example, with limits 200 and 250 a RU17 member gets 250.
            switch (data.CountryCode)
            {
                case CountryCode.RU17:
                case CountryCode.RuMos:
                    return member.DeflectionLimit2;
                default:
                    return member.DeflectionLimit;
            }
        }

        public static ProfileResult CreateProfileResult(UniversalData data, MemberData member, ProfileChars profileChars, int countStrut,
            double strutSize, double unitWeight, double totalWeight)
        {
            // Each limit is the bay length divided by a denominator. For example, bay 6000 with
            // DeflectionLimit 200 gives 30 for D and U. LimitDeflection2 differs only for RU17 and
            // RuMos. A zero denominator yields infinity in double division rather than an
            // exception.
            var bayLength = MemberDataHelper.GetBayLength(data, member);

            return new ProfileResult
            {
                Profile = profileChars.Name,
                ProfileType = profileChars.Type,
                Name = profileChars.Name,
                ProfileHeight = strutSize,
                UnitWeight = unitWeight,
                StrutsCount = countStrut,
                TotalWeight = totalWeight,
                LimitDeflectionD = bayLength / member.DeflectionLimit,
                LimitDeflectionU = bayLength / member.DeflectionLimit,
                LimitDeflection2 = bayLength / GetDeflectionLimit(data, member),
                StrutsType = ProfileCheckCalculator2.GetLabel(strutSize, 1d)
            };
        }

        /// <summary>
        /// Формирует параметры проверки для каждого набора коэффициентов
        /// </summary>
        /// <param name="useNegativeSign">true, если характеристика профиля берется со знаком минус</param>
        internal static IEnumerable<ProfileCheckCalculator3.CheckParameters> CalculateProfileResults(
            IEnumerable<PurlinReportBase.LoadSet> loadSets,
            ProfileChars profileChars, bool isDeflectionChecked,
            CalculationSettingsUniversalModel calculationSettings,
            bool useNegativeSign, ProfileCheckCalculator3.BetaFireResistanceFunc strutKind, int strutCount,
            bool isFlagged)
        {
            // Select is lazy, so one CheckParameters is built per load set each time the result is
            // enumerated. An empty loadSets gives an empty sequence.
            return
                loadSets.Select(
                    a =>
                    {
                        var r = new ProfileCheckCalculator3.CheckParameters();
                        // K is fixed at 1, and C1 to C3 take the set's moment, shear and axial
                        // values in that order.
                        r.K = 1;
                        r.C1 = a.Moment;
                        r.C2 = a.Shear;
                        r.C3 = a.Axial;
                        r.CheckedConditions = calculationSettings.CheckedConditions;
                        r.Reaction = a.Reaction;
                        // Zs is read from the profile and mirrored when requested; for example, 45
                        // becomes -45 when useNegativeSign is true.
                        r.Zs = profileChars[ProfileChar.Zs] * (useNegativeSign ? -1 : 1);
                        r.IsFlagged = isFlagged;
                        r.StrutKind = strutKind;
                        r.StrutCount = strutCount;
                        r.IsDeflectionChecked = isDeflectionChecked;
                        return r;
                    });
        }

        protected virtual void ReleaseResources(bool disposing)
        {
            // Repeated calls stop here, so the workbook and engine are never closed or disposed
            // twice.
            if (_disposed)
                return;

            // With no workbook open, only the disposed flag is set.
            if (_workbook != null)
            {
                // The workbook is closed before its engine is disposed, and the sheet fields are
                // cleared afterwards.
                _workbook.Close(true);
                _excelEngine.Dispose();
                _workbook = null;
                _excelEngine = null;
                ProfileSheet = null;
                ResultSheet = null;
                SummarySheet = null;
            }

            _disposed = true;
        }
        #endregion

        #region External Methods

        /// <summary>
        /// Returns count × length × value; for example, value 2.5, length 6 and count 3 give 45.
        /// </summary>
        protected static double ComputeScaledTerm(double value, double length, int count)
        {
            return count * length * value;
        }

        /// <summary>
        /// Набор коэффициентов по числу стоек
        /// </summary>
        protected static double[] GetCoefficientsA(int strutCount, bool isDedicatedSupport)
        {
            // Returns four coefficients for strut counts 0, 1 and 2. Any other count, negative
            // ones included, falls to the default row, and isDedicatedSupport does not affect the
            // result.
            var result = new double[4];
            switch (strutCount)
            {
                case 0:
                    result[0] = 0.414;
                    result[1] = 1.72;
                    result[2] = 1.11;
                    result[3] = -0.178;
                    break;
                case 1:
                    result[0] = 0.515;
                    result[1] = 1.26;
                    result[2] = 0.868;
                    result[3] = -0.242;
                    break;
                case 2:
                    result[0] = 0.596;
                    result[1] = 2.33;
                    result[2] = 1.15;
                    result[3] = -0.192;
                    break;
                default:
                    result[0] = 0.694;
                    result[1] = 5.45;
                    result[2] = 1.27;
                    result[3] = -0.168;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Has rows for counts 0 and 1 only. Count 2, larger counts and negative counts all take
        /// the default row.
        /// </summary>
        protected static double[] GetCoefficientsB(int strutCount)
        {
            var result = new double[4];
            switch (strutCount)
            {
                case 0:
                    result[0] = 0.72;
                    result[1] = 5.45;
                    result[2] = 1.27;
                    result[3] = -0.168;
                    break;
                case 1:
                    result[0] = 0.74;
                    result[1] = 6.75;
                    result[2] = 1.49;
                    result[3] = -0.155;
                    break;
                default:
                    result[0] = 0.85;
                    result[1] = 8.55;
                    result[2] = 2.18;
                    result[3] = -0.111;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only the first element varies with strutCount; the second is always 1.3 and the third
        /// always 0. Counts of 5 or more, and negative counts, give 1. The remaining parameters do
        /// not change the result.
        /// </summary>
        protected static (double, double, double) GetFactorTuple(int strutCount, bool isNeighborStrut, bool isRepairStrut, double intermediateStrut)
        {
            switch (strutCount)
            {
                case 0:
                    return (1.3,1.3,0);

                case 1:
                    return (1.6, 1.3, 0);

                case 2:
                    return (1.11, 1.3, 0);

                case 3:
                    return (1.28, 1.3, 0);

                case 4:
                    return (1.11, 1.3, 0);

                default:
                    return (1, 1.3, 0);
            }
        }

        protected static double ComputeRatioFactor(double L, int diagonalCount, bool isDedicatedSupport)
        {
            // L is scaled by 1000 before the rational formula. For example, L = 0.001 becomes 1,
            // and two diagonals give 1.0178 / 1.191 ≈ 0.855. Counts other than 1 to 3 throw
            // NotImplementedException with text resource 3127.
            L *= 1000;
            switch (diagonalCount)
            {
                case 1:
                    return (1 - 0.0225 * L) / (1 + 1.013 * L);

                case 2:
                    return (1 + 0.0178 * L) / (1 + 0.191 * L);

                case 3:
                    return (1 + 0.0125 * L) / (1 + 0.198 * L);

                default:
                    throw new NotImplementedException(
                        string.Format(TextResources.GetText(3127), diagonalCount));
            }
        }

        /// <summary>
        /// Returns b unchanged whatever the flag.
        /// </summary>
        protected static double PassThrough(double b, bool isDedicatedSupport)
        {
            return b;
        }

        /// <summary>
        /// Splits value into strutCount + 1 equal parts; for example, 6000 with 2 struts gives
        /// 2000. A count of -1 divides by zero, which gives infinity or NaN rather than an
        /// exception.
        /// </summary>
        protected static double ComputeStepValue(double value, int strutCount)
        {
            return value / (strutCount + 1);
        }

        /// <summary>
        /// Computes −k × strutSize × bAlg², where k is 1/8, 1/12 or 1/24 for coefficients 1, 2 and
        /// 3. For example, strutSize 2 and bAlg 3 with coefficient 1 give −2.25. isEqualStrut does
        /// not affect the value, and other coefficients throw.
        /// </summary>
        protected static double ComputeMomentTerm(double strutSize, double bAlg,
            int diagonalCoef, bool isEqualStrut)
        {
            switch (diagonalCoef)
            {
                case 1:
                    return -0.125 * strutSize * bAlg * bAlg;
                    case 2:
                    return -0.08333333333333333 * strutSize * bAlg * bAlg;
                    case 3:
                    return -0.041666666666666664 * strutSize * bAlg * bAlg;
                default:
                    throw new NotImplementedException(
                        string.Format(TextResources.GetText(2526), diagonalCoef));
            }
        }

        protected static IEnumerable<PurlinReportBase.LoadSet> GetCoefficientSets(int diagonalCount,
            UniversalData data)
        {
            double betta = 1;
            double alpha = 0D;
            double gamma = 1;

            // With custom coefficients, both sets use C1, C2 and C3 with a last argument of 1,
            // whatever diagonalCount is.
            if (data.CalculationSettings.CustomMcrCoef)
            {
                alpha = data.CalculationSettings.C1;
                betta = data.CalculationSettings.C2;
                gamma = data.CalculationSettings.C3;
                return
                    new[]
                    {
                        new PurlinReportBase.LoadSet(alpha, betta, gamma, 1),
                        new PurlinReportBase.LoadSet(alpha, betta, gamma, 1)
                    };
            }

            // Without custom coefficients, only 0 or 1 diagonal is supported, and each returns two
            // identical sets. Any other count reaches the throw below.
            switch (diagonalCount)
            {
                case 0:
                    return
                        new[]
                        {
                            new PurlinReportBase.LoadSet(1.127, 0.454, 1, 1),
                            new PurlinReportBase.LoadSet(1.127, 0.454, 1, 1)
                        };

                case 1:
                    return
                        new[]
                        {
                            new PurlinReportBase.LoadSet(1.114, 0.283, 1, 0),
                            new PurlinReportBase.LoadSet(1.114, 0.283, 1, 0)
                        };
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Ignores isDedicatedSupport and reads the B table by diagonal count, so 2 or more
        /// diagonals share the default row.
        /// </summary>
        protected double[] GetCoefficients(int diagonalCount, bool isDedicatedSupport)
        {
            return GetCoefficientsB(diagonalCount);
        }

        protected int ClassifyLoadRatio(double b, double strutLength)
        {
            // Classifies b against fractions of strutLength. For strutLength 9: b = 5 gives 1, b =
            // 3 gives 2 and b = 2 gives 3.
            if (b >= strutLength * 0.5)
            {
                return 1;
            }
            if (b >= (strutLength * 1 / 3))
                return 2;

            return 3;
        }

        protected int CompareToLimit(double b, double strutLength)
        {
            // Returns 1 only when b is strictly below strutLength; equal values and NaN give 0.
            if (b < strutLength)
            {
                return 1;
            }

            return 0;
        }
        #endregion
    }
}

/*
 * Splits a member into segments between consecutive important points. Each segment is a tuple of
 * start, end and a flag that is true for pieces made by dividing an interval by its strut count.
 */
using Pelvilor.CalcController;
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel;
using Pelvilor.Common;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Возвращает сегменты элемента
        /// </summary>
        public static List<(double, double, bool)> GetSegments(List<MemberImportantPoint> points, MemberData mb)
        {
            // Класс для сегментов
            List<(double, double, bool)> segments = new List<(double, double, bool)>();

            // Sorting a copy leaves the caller's list as it is; with fewer than two points there
            // are no intervals, so the result is empty.
            List<MemberImportantPoint> orderedPoints = points.OrderBy(p => p.BeginPos).ToList();

            for (int i = 0; i < orderedPoints.Count - 1; i++)
            {
                if (i < orderedPoints.Count)
                {
                    var start = orderedPoints[i].BeginPos;
                    var end = orderedPoints[i + 1].BeginPos;

                    if (mb.Struts.Any())
                    {
                        if (i < mb.Struts.Count)
                        {
                            // The i-th strut entry applies to the i-th interval; intervals past
                            // the end of the strut list stay whole.
                            if (mb.Struts[i].StrutsCount > 0)
                            {
                                // Example: start 0, end 6 and two struts give frag 2 and pieces
                                // 0-2, 2-4 and 4-6.
                                double frag = (end - start) / (mb.Struts[i].StrutsCount + 1);
                                for (int j = 0; j < mb.Struts[i].StrutsCount + 1; j++)
                                {
                                    segments.Add((start, start + frag, true));

                                    start += frag;
                                }
                            }
                        }
                    }

                    // After splitting, start has moved to about end, so this tolerance check skips
                    // a zero-length false segment; unsplit intervals are added here whole.
                    if (!start.IsEqual(end, 1e-10))
                        segments.Add((start, end, false));
                }
            }
            return segments;
        }
    }
}

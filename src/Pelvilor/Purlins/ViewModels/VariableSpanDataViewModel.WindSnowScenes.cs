/*
 * Builds the snow-drift drawing scene for one end of a variable-span purlin run, and decides which
 * snow-load drawings are shown. BuildWindSnowScene first picks the drift object, caption, base
 * load and setter for the current SnowCombiDrawing case and the requested side. It then works out
 * load lengths from the actual bays and hands a list of line loads to
 * PurlinSceneBuilder.CreateSnowLoadScene. Handlers inside those loads write edits back to the
 * drift objects or, through GetModel, to the model. The visibility properties gate the drawings by
 * country code and accidental-load flags, and GetSnowLoadValues returns load values in a fixed
 * nine-slot order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Instances;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController.Purlins;
using Action = System.Action;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
    {
        #region Properties

        /// <summary>
        /// Returns a scene for the left end when snowDriftsType is Secondary and for the right end
        /// otherwise. The side decides both which drift fields are read and which bays measure the
        /// loads. At least two actual bays are needed, because bays[1] or bays[Count - 2] is
        /// indexed.
        /// </summary>
        private WindSnowScene BuildWindSnowScene(CalculationMode snowDriftsType)
        {
            VariableSpanData variableSpanData = GetModel();

            // These defaults remain if SnowCombiDrawing matches no case: no drift, base load 0 and
            // a null setter. Only a flat zero load with no handler is then drawn further down.
            SnowDrifts snowDriftsForDrawing = null;
            string textForDrawing = string.Empty;
            double p1LoadValue = 0;
            bool isSnowDriftsSet = false;
            double minLoadForTransition = 0;
            Action<double> setSnowDriftsValue = null;
            
            // Each case picks the drift for the requested side, its caption, the base load
            // p1LoadValue and a setter. The base load is the ground load in the permanent case and
            // the matching accidental load in the other two.
            switch (SnowCombiDrawing)
            {
                case SnowCombiDrawing.Permanent:
                    if (snowDriftsType == CalculationMode.Secondary)
                    {
                        snowDriftsForDrawing = variableSpanData.SnowDriftsLeft;
                        textForDrawing = Translations.SnowDriftsA;
                        isSnowDriftsSet = variableSpanData.IsSnowDriftsLeft;
                        p1LoadValue = ParameterSnowLoadGroundOrdinarySituationPermanent;
                        // The setter calls GetModel again when the scene invokes it, so it writes
                        // to whatever model is current at that moment rather than to the instance
                        // read above.
                        setSnowDriftsValue = value => GetModel().SnowDriftsLeft.Value = value;
                    }
                    else
                    {
                        snowDriftsForDrawing = variableSpanData.SnowDriftsRight;
                        textForDrawing = Translations.SnowDriftsB;
                        isSnowDriftsSet = variableSpanData.IsSnowDriftsRight;
                        p1LoadValue = ParameterSnowLoadGroundOrdinarySituationPermanent;
                        setSnowDriftsValue = value => GetModel().SnowDriftsRight.Value = value;
                    }

                    // minLoadForTransition starts at the base load and is raised to the value of
                    // each switched-on drift on either side. Example: base 0.8, left drift 1.5 set
                    // and right drift 1.2 set gives 1.5.
                    minLoadForTransition = ParameterSnowLoadGroundOrdinarySituationPermanent;
                    if (variableSpanData.IsSnowDriftsLeft)
                    {
                        minLoadForTransition =
                            MathHelper.Max(minLoadForTransition, variableSpanData.SnowDriftsLeft.Value);
                    }

                    if (variableSpanData.IsSnowDriftsRight)
                    {
                        minLoadForTransition =
                            MathHelper.Max(minLoadForTransition, variableSpanData.SnowDriftsRight.Value);
                    }

                    break;

                case SnowCombiDrawing.Accidental_1:
                    if (snowDriftsType == CalculationMode.Secondary)
                    {
                        snowDriftsForDrawing = variableSpanData.SnowDriftsAcc1Left;
                        textForDrawing = Translations.SnowDriftsC;
                        p1LoadValue = ParameterSnowLoadAccidental1;
                        isSnowDriftsSet = IsSnowDriftsAcc1Left;
                        setSnowDriftsValue = value => GetModel().SnowDriftsAcc1Left.Value = value;
                    }
                    else
                    {
                        snowDriftsForDrawing = variableSpanData.SnowDriftsAcc1Right;
                        textForDrawing = Translations.SnowDriftsD;
                        p1LoadValue = ParameterSnowLoadAccidental1;
                        isSnowDriftsSet = IsSnowDriftsAcc1Right;
                        setSnowDriftsValue = value => GetModel().SnowDriftsAcc1Right.Value = value;
                    }

                    // Same rule as the permanent case, with the first accidental load as the
                    // starting floor.
                    minLoadForTransition = ParameterSnowLoadAccidental1;
                    if (variableSpanData.IsSnowDriftsAcc1Left)
                    {
                        minLoadForTransition =
                            MathHelper.Max(minLoadForTransition, variableSpanData.SnowDriftsAcc1Left.Value);
                    }

                    if (variableSpanData.IsSnowDriftsAcc1Right)
                    {
                        minLoadForTransition =
                            MathHelper.Max(minLoadForTransition, variableSpanData.SnowDriftsAcc1Right.Value);
                    }

                    break;

                case SnowCombiDrawing.Accidental_2:
                    if (snowDriftsType == CalculationMode.Secondary)
                    {
                        snowDriftsForDrawing = variableSpanData.SnowDriftsAcc2Left;
                        textForDrawing = Translations.SnowDriftsE;
                        p1LoadValue = ParameterSnowLoadAccidental2;
                        isSnowDriftsSet = IsSnowDriftsAcc2Left;
                        setSnowDriftsValue = value => GetModel().SnowDriftsAcc2Left.Value = value;
                    }
                    else
                    {
                        snowDriftsForDrawing = variableSpanData.SnowDriftsAcc2Right;
                        textForDrawing = Translations.SnowDriftsF;
                        p1LoadValue = ParameterSnowLoadAccidental2;
                        isSnowDriftsSet = IsSnowDriftsAcc2Right;
                        setSnowDriftsValue = value => GetModel().SnowDriftsAcc2Right.Value = value;
                    }

                    // Same pattern again, with the second accidental load as the starting floor.
                    minLoadForTransition = ParameterSnowLoadAccidental2;
                    if (variableSpanData.IsSnowDriftsAcc2Left)
                    {
                        minLoadForTransition =
                            MathHelper.Max(minLoadForTransition, variableSpanData.SnowDriftsAcc2Left.Value);
                    }

                    if (variableSpanData.IsSnowDriftsAcc1Right)
                    {
                        minLoadForTransition = MathHelper.Max(minLoadForTransition, variableSpanData.SnowDriftsAcc2Right.Value);
                    }

                    break;
            }

            List<PurlinSceneBuilder.LineLoadData> loadsUpper = new List<PurlinSceneBuilder.LineLoadData>();
            // d1 extends the flat load beyond the two end-most bays by a fifth of the end bay.
            // With exactly two bays it is zero, so the flat load ends at the bay ends.
            double d1 = 0.2;
            List<VariableSpan> bays = variableSpanData.GetActualBays();
            if (bays.Count() == 2)
            {
                d1 = 0;
            }

            // Sum of all actual bay lengths, used below as the cap for an edited drift length.
            double xOffsetForDrawing = 0;
            for (int i = 0; i < bays.Count; i++)
            {
                xOffsetForDrawing = xOffsetForDrawing + bays[i].Length;
            }

            double lengthForP1Load = 0;
            double lengthForP2Load = 0;

            // Example with bays 6, 5 and 4: Secondary gives lengthForP1Load 6 and lengthForP2Load
            // 6 + 5 + 0.2·6 = 12.2, while the other side gives 4 and 4 + 5 + 0.8 = 9.8. With bays
            // 6 and 5, d1 is 0 and the flat length is 11.
            if (snowDriftsType == CalculationMode.Secondary)
            {
                lengthForP1Load = bays[0].Length;
                lengthForP2Load = bays[0].Length + bays[1].Length + lengthForP1Load*d1;
            }
            else
            {
                lengthForP1Load = bays[bays.Count - 1].Length;
                lengthForP2Load = bays[bays.Count - 1].Length + bays[bays.Count - 2].Length + lengthForP1Load*d1;
            }
            
            //transition  
            if (isSnowDriftsSet)
            {
                // On the left end the drift comes first and tapers from its own value down to the
                // base load. The flat load covers the rest, so its length drops by the drift
                // length, for example 12.2 − 2 = 10.2, and is held at zero if the drift is longer.
                if (snowDriftsType == CalculationMode.Secondary)
                {
                    lengthForP2Load -= snowDriftsForDrawing.Length;
                    if (lengthForP2Load <= 0) lengthForP2Load = 0;
                    // Edits to this drift segment keep its value no lower than the base load and
                    // its length no longer than all bays together. It is the segment with
                    // Dimension set to true.
                    loadsUpper.Add(new PurlinSceneBuilder.LineLoadData
                    {
                        ValueBeg = snowDriftsForDrawing.Value,
                        ValueEnd = p1LoadValue,
                        Handler = value => snowDriftsForDrawing.Value = Math.Max(value, p1LoadValue),
                        Length = snowDriftsForDrawing.Length,
                        HandlerLength = value => snowDriftsForDrawing.Length = Math.Min(value, xOffsetForDrawing),
                        Dimension = true
                    });

                    // Edits to the flat segment go through setSnowDriftsValue, which writes the
                    // selected drift's value.
                    loadsUpper.Add(new PurlinSceneBuilder.LineLoadData
                    {
                        ValueBeg = p1LoadValue,
                        ValueEnd = p1LoadValue,
                        Handler = setSnowDriftsValue,
                        Length = lengthForP2Load,
                        Dimension = false
                    });
                }
                else
                {
                    // On the right end the order is reversed: the flat load comes first, then the
                    // drift segment running from the base load up to the drift value at the far
                    // end.
                    lengthForP2Load -= snowDriftsForDrawing.Length;
                    loadsUpper.Add(new PurlinSceneBuilder.LineLoadData
                    {
                        ValueBeg = p1LoadValue,
                        ValueEnd = p1LoadValue,
                        Handler = setSnowDriftsValue,
                        Length = lengthForP2Load,
                        Dimension = false
                    });
                    // The drift segment uses the same clamping handlers as on the left end.
                    loadsUpper.Add(new PurlinSceneBuilder.LineLoadData
                    {
                        ValueBeg = p1LoadValue,
                        ValueEnd = snowDriftsForDrawing.Value,
                        Handler = value => snowDriftsForDrawing.Value = Math.Max(value, p1LoadValue),
                        Length = snowDriftsForDrawing.Length,
                        HandlerLength = value => snowDriftsForDrawing.Length = Math.Min(value, xOffsetForDrawing),
                        Dimension = true
                    });
                }
            }
            else
            {
                // Without a drift, one flat base-load segment spans the whole computed length and
                // Dimension keeps its default.
                if (snowDriftsType == CalculationMode.Secondary)
                {
                    loadsUpper.Add(new PurlinSceneBuilder.LineLoadData
                    {
                        ValueBeg = p1LoadValue,
                        ValueEnd = p1LoadValue,
                        Handler = setSnowDriftsValue,
                        Length = lengthForP2Load
                    });
                }
                else
                {
                    loadsUpper.Add(new PurlinSceneBuilder.LineLoadData
                    {
                        ValueBeg = p1LoadValue,
                        ValueEnd = p1LoadValue,
                        Handler = setSnowDriftsValue,
                        Length = lengthForP2Load
                    });
                }
            }

            // The second length passed is the bay next to the end bay: bays[1] on the left, the
            // second-to-last bay on the right. The flag bays.Count() != 2 is true only when there
            // are more than two bays.
            if (snowDriftsType == CalculationMode.Secondary)
            {
                return PurlinSceneBuilder.CreateSnowLoadScene(ViewState.Graphical_topDown, TalvedexSystem.BBB, lengthForP1Load, bays[1].Length, null, loadsUpper, true, snowDriftsType == CalculationMode.Secondary, minLoadForTransition, bays.Count() != 2, 1);
            }

            return PurlinSceneBuilder.CreateSnowLoadScene(ViewState.Graphical_topDown, TalvedexSystem.BBB,
                lengthForP1Load, bays[bays.Count - 2].Length, null, loadsUpper, true, snowDriftsType == CalculationMode.Secondary,
                minLoadForTransition, bays.Count() != 2, 1);
        }

        /// <summary>
        /// Visible for CZ, DE, HU, BE or PL when either accidental snow load is switched on in
        /// MeatModel or IncludeSnowLoadForAccidentalCases is set. With a null MeatModel, only
        /// IncludeSnowLoadForAccidentalCases can make it visible.
        /// </summary>
        public Visibility IsVisibleSnowLoadDrawingPermanent
        {
            get
            {
                if (CountryCode == CountryCode.CZ || CountryCode == CountryCode.DE || CountryCode == CountryCode.HU ||
                    CountryCode == CountryCode.BE || CountryCode == CountryCode.PL)
                {
                    if ((MeatModel != null && (MeatModel.IsSnowLoadAcc1 || MeatModel.IsSnowLoadAcc2)) || IncludeSnowLoadForAccidentalCases)
                        return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Uses the same countries as the permanent drawing, but only the first accidental flag
        /// counts, together with IncludeSnowLoadForAccidentalCases.
        /// </summary>
        public Visibility IsVisibleSnowLoadDrawingAcc1
        {
            get
            {
                if (CountryCode == CountryCode.CZ || CountryCode == CountryCode.DE || CountryCode == CountryCode.HU ||
                    CountryCode == CountryCode.PL || CountryCode == CountryCode.BE)
                {
                    if ((MeatModel != null && MeatModel.IsSnowLoadAcc1) || IncludeSnowLoadForAccidentalCases)
                        return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Narrower than the other two: it is visible only for CZ, HU and PL, and only with a
        /// non-null MeatModel whose second accidental flag is on. IncludeSnowLoadForAccidentalCases
        /// plays no part here.
        /// </summary>
        public Visibility IsVisibleSnowLoadDrawingAcc2
        {
            get
            {
                if (CountryCode == CountryCode.CZ || CountryCode == CountryCode.HU || CountryCode == CountryCode.PL)
                    if (MeatModel != null)
                    {
                        if (MeatModel.IsSnowLoadAcc2)
                            return Visibility.Visible;
                    }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Nine values in fixed positions, with zeros at indexes 0, 4, 7 and 8 and the permanent
        /// ground load at index 5. The list is backed by an array, so adding or removing items
        /// throws NotSupportedException.
        /// </summary>
        IList<double> GetSnowLoadValues()
        {
            return new[]
            {
                0,
                p1,
                p2,
                p3,
                0,
                ParameterSnowLoadGroundOrdinarySituationPermanent,
                p4,
                0,
                0
            };
        }
        #endregion
        
    }
}

/*
 * Validates piecewise point curves attached to an open-model object and reports every problem
 * found by adding an OpenMessage to the caller's messages collection, not by stopping or throwing.
 * CheckMaterialDiagram tests one curve: it needs a point at the origin, rising X steps, bounded
 * slopes, X within ±1e9, Y within ±1 and at most 100 points. CheckMaterialThermalCurvature applies
 * similar ordering and range rules with caller-given X limits and a 273–2000 Y range.
 * CheckMaterialThermalDiagrams runs CheckMaterialDiagram on each curve of a temperature-keyed list
 * and checks the temperatures themselves. Every method returns true, so only the added messages
 * show failures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CI.Geometry2D;
using CI.Mathematics;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using Singletons;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {	
		private bool CheckMaterialDiagram(CI.Geometry2D.IPolygon2D diagram, SyneLin.OpenModel.OpenObject openObj, SyneLin.OpenModel.Message.OpenMessages messages, string propertyName, SyneLin.OpenModel.Message.OpenMessage outerMessage)
        {
			if (diagram != null)
            {
				if (diagram.Count > 1)
                {
					// z records whether any point lies at the origin within 1e-8; the first point
					// is tested here and the loop tests the rest.
					bool z = diagram[0].X.IsZero(1e-8) && diagram[0].Y.IsZero(1e-8);
					// flag2 is cleared once an X step is non-negative but below 1e-8, meaning two
					// points share nearly the same X; once cleared it stays cleared.
					bool flag2 = true;
					// flag3 is cleared by a backward X step, a zero X step or a slope steeper than
					// 1e13. For example, (0,0),(0.001,0.5),(0.001,0.6) has a zero step, which
					// clears both flags.
					bool flag3 = true;
					for (int i = 1; i < diagram.Count; i++)
					{
						double num = diagram[i].X - diagram[i - 1].X;
						// A negative step takes this branch only, so it clears flag3 but never
						// flag2.
						if (num.IsLesser(0.0, 1E-10))
						{
							flag3 = false;
						}
						else if (flag2 && num.IsLesser(1E-08, 1E-10))
						{
							flag2 = false;
						}
						double num2 = diagram[i].Y - diagram[i - 1].Y;
						// The zero-step test comes first and short-circuits, so the slope division
						// never runs with a zero divisor.
						if (flag3 && (num.IsZero(1e-9) || Math.Abs(num2 / num).IsGreater(1e+13, 1e-10)))
						{
							flag3 = false;
						}
						if (!z && diagram[i].X.IsZero(1e-8) && diagram[i].Y.IsZero(1E-08))
						{
							z = true;
						}
					}
					if (!z)
					{
						OpenMessage item = new OpenMessage(MessageNumber.InvalidCurveMinStrainNotZero, openObj, propertyName, string.Empty, null);
						// With an outer message, a copy of its number, object and property wraps
						// the specific message as its inner message. This lets a caller group
						// every error of one curve under a single heading.
						if (outerMessage != null)
						{
							messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item));
						}
						else
						{
							messages.Add(item);
						}
					}
					if (!flag2)
					{
						OpenMessage item2 = new OpenMessage(MessageNumber.InvalidCurveNotIncreasing, openObj, propertyName, string.Empty, null);
						if (outerMessage != null)
						{
							messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item2));
						}
						else
						{
							messages.Add(item2);
						}
					}
					if (!flag3)
					{
						OpenMessage item3 = new OpenMessage(MessageNumber.InvalidCurveProgressiveHardening, openObj, propertyName, ParameterKeys.GetParameterKey(50326), null);
						if (outerMessage != null)
						{
							messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item3));
						}
						else
						{
							messages.Add(item3);
						}
					}
					Rect size = diagram.GetSize();
					if (size.Right.IsGreater(1e+09, 1E-10) || size.Left.IsLesser(-1e+09, 1E-10))
					{
						OpenMessage item4 = new OpenMessage(MessageNumber.InvalidCurveOutOfRange, openObj, propertyName, ParameterKeys.GetParameterKey(50355), null);
						if (outerMessage != null)
						{
							messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item4));
						}
						else
						{
							messages.Add(item4);
						}
					}
					size = diagram.GetSize();
					// In System.Windows.Rect, Top is the smaller Y and Bottom the larger, so this
					// tests the Y extent against [-1, 1].
					if (size.Bottom.IsGreater(1.0, 1E-10) || size.Top.IsLesser(-1.0, 1E-10))
					{
						OpenMessage item5 = new OpenMessage(MessageNumber.InvalidCurveOutOfRange, openObj, propertyName, ParameterKeys.GetParameterKey(50388), null);
						if (outerMessage != null)
						{
							messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item5));
						}
						else
						{
							messages.Add(item5);
						}
					}
					// A curve with too many points still goes through all the checks above.
					if (diagram.Count > 100)
					{
						OpenMessage item6 = new OpenMessage(MessageNumber.InvalidCurveCount, openObj, propertyName, string.Empty, null);
						if (outerMessage != null)
						{
							messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item6));
						}
						else
						{
							messages.Add(item6);
						}
					}
					return true;
				}
			}
			// A null diagram or one with fewer than two points ends here. It still returns true,
			// so the message is the only sign of failure.
			OpenMessage item7 = new OpenMessage(MessageNumber.CurveNotDefined, openObj, propertyName, string.Empty, null);
			if (outerMessage != null)
			{
				messages.Add(new OpenMessage(outerMessage.Number, outerMessage.ObjectType, outerMessage.ObjectId, outerMessage.PropertyName, item7));
			}
			else
			{
				messages.Add(item7);
			}
			return true;
		}
		
		/// <summary>
		/// Unlike CheckMaterialDiagram, messages are added directly with no outer wrapping. Each
		/// flag latches, so each kind of fault is reported at most once per curve.
		/// </summary>
		private bool CheckMaterialThermalCurvature(CI.Geometry2D.IPolygon2D curve, SyneLin.OpenModel.OpenObject openObj, SyneLin.OpenModel.Message.OpenMessages messages, string propertyName, Tuple<double, double> limits, double tolerance, bool notDecreasing, string valueDescr)
        {
			if (curve != null)
            {
				if (curve.Count > 1)
				{
					bool flag = false;
					bool flag2 = false;
					for (int i = 1; i < curve.Count; i++)
					{
						double num = curve[i].X - curve[i - 1].X;
						double num2 = curve[i].Y - curve[i - 1].Y;
						if (!flag && num.IsLesser(0.0, 1E-08))
						{
							flag = true;
						}
						// The Y check uses the caller's tolerance and runs only when notDecreasing
						// is set; the X check uses a fixed 1e-8.
						if (notDecreasing && !flag2 && num2.IsLesser(0.0, tolerance))
						{
							flag2 = true;
						}
					}
					if (flag)
					{
						messages.Add(new OpenMessage(MessageNumber.InvalidCurveNotIncreasing, openObj, propertyName, string.Empty, null));
					}
					if (notDecreasing && flag2)
					{
						messages.Add(new OpenMessage(MessageNumber.InvalidCurveDecreasing, openObj, propertyName, string.Empty, null));
					}
					Rect size = curve.GetSize();
					// limits.Item1 acts as the upper bound on X and limits.Item2 as the lower
					// bound.
					if (size.Right.IsGreater(limits.Item1, 1E-10) || size.Left.IsLesser(limits.Item2, 1E-10))
					{
						messages.Add(new OpenMessage(MessageNumber.InvalidCurveOutOfRange, openObj, propertyName, valueDescr, null));
					}
					size = curve.GetSize();
					// The Y values must stay within 273–2000. With Top as minimum Y and Bottom as
					// maximum, a curve spanning 250–900 fails here.
					if (size.Bottom.IsGreater(2000.0, 1E-10) || size.Top.IsLesser(273.0, 1E-10))
					{
						messages.Add(new OpenMessage(MessageNumber.CurveShouldBeEntered, openObj, propertyName, ParameterKeys.GetParameterKey(50411), null));
					}
					return true;
				}
            }
			messages.Add(new OpenMessage(MessageNumber.CurveNotDefined, openObj, propertyName, string.Empty, null));
			return true;
		}
		
		private bool CheckMaterialThermalDiagrams(IList<ITemperatureCurve2D> tempDiagram, SyneLin.OpenModel.OpenObject openObj, SyneLin.OpenModel.Message.OpenMessages messages, string propertyName)
        {
			if (tempDiagram != null)
            {
				if (tempDiagram.Count > 0)
				{
					bool flag = false;
					// These are seeded with the extreme doubles so that the first temperature sets
					// both the minimum and the maximum.
					double num = double.MaxValue;
					double num2 = double.MinValue;
					for (int i = 0; i < tempDiagram.Count; i++)
					{
						if (i > 0)
						{
							double num3 = tempDiagram[i].Temperature - tempDiagram[i - 1].Temperature;
							if (!flag && num3.IsLesser(0.0, 1E-08))
							{
								flag = true;
							}
						}
						num = Math.Min(num, tempDiagram[i].Temperature);
						num2 = Math.Max(num2, tempDiagram[i].Temperature);
						// The outer message carries this curve's temperature, formatted in the
						// current culture. Every fault CheckMaterialDiagram finds in the curve is
						// nested under it, and its return value is not used.
						OpenMessage temperatureMessage = new OpenMessage(MessageNumber.InvalidCurveOutOfRange, openObj, propertyName, string.Format(CultureInfo.CurrentCulture, ParameterKeys.GetParameterKey(50448), tempDiagram[i].Temperature), null);
						CheckMaterialDiagram(tempDiagram[i], openObj, messages, propertyName, temperatureMessage);
					}
					if (flag)
					{
						messages.Add(new OpenMessage(MessageNumber.InvalidCurveNotIncreasing, openObj, propertyName, string.Empty, null));
					}
					// For example, temperatures 300 then 250 set flag through the decrease, and
					// the minimum of 250 also triggers this message.
					if (num2.IsGreater(2000.0, 1E-10) || num.IsLesser(273.0, 1E-10))
					{
						messages.Add(new OpenMessage(MessageNumber.CurveShouldBeEntered, openObj, propertyName, ParameterKeys.GetParameterKey(50411), null));
					}
				}
				else
				{
					// An empty list gets the same message as a null list.
					messages.Add(new OpenMessage(MessageNumber.CurveNotDefined, openObj, propertyName, string.Empty, null));
				}
            }
			else
			{
				messages.Add(new OpenMessage(MessageNumber.CurveNotDefined, openObj, propertyName, string.Empty, null));
			}
			return true;
		}
	}
}

/*
 * Fills structural-model loading and cross-section attribute objects from their open-model
 * counterparts. Each converter receives the open object and an already created structural object
 * as untyped arguments. It casts both, does nothing if either cast fails, and returns true in
 * every case. The two line-load converters first resolve the referenced member through
 * CreateAndRegisterOpenMemeber, which can yield a segment or a polyline. Thermal and creep
 * attributes are written into keyed collections per component id. Enum values are mapped case by
 * case, so a value without a matching case leaves the target property as it was.
 */
using System.Linq;
using System.Windows;
using CI.Common;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using PrideZa.Diagnostics;
using CrossSectionComponentEdges = SyneLin.OpenModel.Loading.CrossSectionComponentEdges;
using CSCrossSectionComponentEdges = CI.StructModel.Loading.CrossSectionComponentEdges;
using CSLoadImpulse = CI.StructModel.Loading.LoadImpulse;
using CSLoadOnLine = CI.StructModel.Loading.LoadOnLine;
using CSLoadType = CI.StructModel.Loading.LoadType;
using CSTemperatureLoadOnLine = CI.StructModel.Loading.TemperatureLoadOnLine;
using LoadDirection = CI.StructModel.Loading.LoadDirection;
using LoadProjection = CI.StructModel.Loading.LoadProjection;
using OpenCSComponentThermalData = SyneLin.OpenModel.CrossSection.CrossSectionComponentThermalData;
using OpenCSCreepCoefficientAttribute = SyneLin.OpenModel.CrossSection.CrossSectionCreepCoefficientAttribute;
using OpenCSCreepCoefficientData = SyneLin.OpenModel.CrossSection.CrossSectionCreepCoefficientData;
using OpenCSThermalAttribute = SyneLin.OpenModel.CrossSection.CrossSectionThermalAttribute;
using OpenInputValueType = SyneLin.OpenModel.CrossSection.InputValueType;
using OpenLoadDirection = SyneLin.OpenModel.Loading.LoadDirection;
using OpenLoadOnLine = SyneLin.OpenModel.Loading.LoadOnLine;
using OpenLoadProjection = SyneLin.OpenModel.Loading.LoadProjection;
using OpenLoadType = SyneLin.OpenModel.Loading.LoadType;
using OpenTemperatureCurve2D = SyneLin.OpenModel.Geometry2D.TemperatureCurve2D;
using OpenTemperatureDirection = SyneLin.OpenModel.Loading.TemperatureDirection;
using OpenTemperatureLoadOnLine = SyneLin.OpenModel.Loading.TemperatureLoadOnLine;
using OpenThermalConductivityLimit = SyneLin.OpenModel.CrossSection.ThermalConductivityLimit;
using Point2D = SyneLin.OpenModel.Geometry2D.Point2D;
using Polygon2D = CI.Geometry2D.Polygon2D;
using TemperatureCurve2D = CI.Geometry2D.TemperatureCurve2D;
using TemperatureDirection = CI.StructModel.Loading.TemperatureDirection;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Shared logger the converters use to report a referenced member that could not be
		/// created.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger;

		/// <summary>
		/// Copies an open line load into the structural one and re-expresses Start and End relative
		/// to the polyline that carries the load. Returns true even when the member cannot be
		/// created; in that case Line, Start and End are not assigned, but the name, type,
		/// direction and impulses still are.
		/// </summary>
		private bool ConvertLoadOnLine(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages)
		{
			CSLoadOnLine sm_lineLoad = smObj as CSLoadOnLine;
			if (sm_lineLoad != null)
			{
				OpenLoadOnLine opn_lineLoad = openObj as OpenLoadOnLine;
				if (opn_lineLoad != null)
				{
					sm_lineLoad.EdgeNum = opn_lineLoad.EdgeNum;
					// Resolves the open member to its structural geometry, which can be either a
					// single segment or a whole polyline.
					object seg = CreateAndRegisterOpenMemeber(creator, opn_lineLoad, "opn_lineLoad", opn_lineLoad.Member, openModel, refMap, messages);
					if (seg == null)
					{
						ideaLogger.Error($"Load '{opn_lineLoad.Member.TypeName}' on the referenced member '{opn_lineLoad.Member.Id}' cannot be created.");
					}
					else
					{
						IPolyLine3D pline = null;
						double start = 0.0;
						double end = 0.0;
						// For a segment, the positions given relative to that segment are remapped
						// onto its polyline. Example: segments of length 2, 3 and 5, with the load
						// on the second one and Start 0.5, End 1. Then partLength is 2,
						// resultLength is 3 and overalLength is 10. That gives start = (2 + 1.5) /
						// 10 = 0.35 and end = (2 + 3) / 10 = 0.5.
						if (seg is ISegment3D)
						{
							SegmentFilter sf = new SegmentFilter();
							sf.Segment = seg as ISegment3D;
							// Takes the first polyline in the model that contains the segment; if
							// there is none, pline stays null and start and end stay 0.
							pline = creator.CSModel.Polylines3D.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault(sf.ContainsSegment);

							if (pline != null)
							{
								double overalLength = 0;
								double partLength = 0;
								double resultLength = 0;
								bool found = false;
								// partLength sums only the segments before the match. found is set
								// before the !found check, so the matched segment's own length
								// goes into resultLength and not into partLength. The match
								// compares references.
								for (int i = 0; i < pline.Count; i++)
								{
									ISegment3D testSeg = pline[i];
									double testSegLength = Distance(testSeg);
									if (testSeg == sf.Segment)
									{
										resultLength = testSegLength;
										found = true;
									}
									if (!found)
									{
										partLength += testSegLength;
									}
									overalLength += testSegLength;
								}
								// If the segment is never matched in the loop, resultLength stays
								// 0 and partLength equals overalLength, so both start and end come
								// out as 1.
								start = (double)opn_lineLoad.Start;
								start = ((partLength + (start * resultLength)) / overalLength);
								end = (double)opn_lineLoad.End;
								end = ((partLength + (end * resultLength)) / overalLength);
							}
						}
						else if (seg is IPolyLine3D)
						{
							// A load on a whole polyline already uses polyline-relative positions,
							// so Start and End are copied unchanged.
							pline = seg as IPolyLine3D;
							start = (double)opn_lineLoad.Start;
							end = (double)opn_lineLoad.End;
						}

						// When seg is neither a segment nor a polyline, these assign a null Line
						// and positions of 0.
						sm_lineLoad.Start = start;
						sm_lineLoad.End = end;
						sm_lineLoad.Line = pline;
					}

					// These descriptive fields are copied whether or not the member was resolved.
					sm_lineLoad.Name = opn_lineLoad.Label;
					sm_lineLoad.Category = opn_lineLoad.Category;
					sm_lineLoad.Description = opn_lineLoad.Description;
					sm_lineLoad.Note = opn_lineLoad.Note;

					switch (opn_lineLoad.LoadType)
					{
						case OpenLoadType.Permanent:
							sm_lineLoad.LoadType = CSLoadType.Permanent;
							break;
						case OpenLoadType.Variable:
							sm_lineLoad.LoadType = CSLoadType.Variable;
							break;
					}

					switch (opn_lineLoad.LoadDirection)
					{
						case OpenLoadDirection.Global:
							sm_lineLoad.Direction = LoadDirection.Global;
							break;
						case OpenLoadDirection.Local:
							sm_lineLoad.Direction = LoadDirection.Local;
							break;
					}

					switch (opn_lineLoad.Projection)
					{
						// The open Directional projection corresponds to the structural Normal
						// projection.
						case OpenLoadProjection.Directional:
							sm_lineLoad.Projection = LoadProjection.Normal;
							break;
						case OpenLoadProjection.Spatial:
							sm_lineLoad.Projection = LoadProjection.Spatial;
							break;
					}

					// Only the start impulses are set from Force and Moment, each mapped component
					// by component.
					sm_lineLoad.SetStartForceImp(new CSLoadImpulse(
						opn_lineLoad.Force.X,
						opn_lineLoad.Force.Y,
						opn_lineLoad.Force.Z));

					sm_lineLoad.SetStartMomentImp(new CSLoadImpulse(
						opn_lineLoad.Moment.X,
						opn_lineLoad.Moment.Y,
						opn_lineLoad.Moment.Z));
				}
			}
			return true;
		}

		/// <summary>
		/// Copies an open temperature line load. This load type needs a single segment: a polyline
		/// member is logged and then thrown as a CriticalException, which stops the conversion.
		/// Name and Description are set only when the member resolves to a segment.
		/// </summary>
		private bool ConvertTemperatureLoadOnLine(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages)
		{
			CSTemperatureLoadOnLine sm_lineLoad = smObj as CSTemperatureLoadOnLine;
			if (sm_lineLoad != null)
			{
				OpenTemperatureLoadOnLine opn_lineLoad = openObj as OpenTemperatureLoadOnLine;
				if (opn_lineLoad != null)
				{
					sm_lineLoad.EdgeNum = opn_lineLoad.EdgeNum;

					object seg = CreateAndRegisterOpenMemeber(creator, opn_lineLoad, "opn_lineLoad", opn_lineLoad.Member, openModel, refMap, messages);
					if (seg == null)
					{
						ideaLogger.Error($"Load '{ opn_lineLoad.Member.TypeName }' on the referenced member '{ opn_lineLoad.Member.Id }' cannot be created.");
					}
	                else if (seg is ISegment3D)
					{
						sm_lineLoad.Segment = seg as ISegment3D;
						sm_lineLoad.Name = opn_lineLoad.Label;
						sm_lineLoad.Description = opn_lineLoad.Description;
					}
					else if (seg is IPolyLine3D)
					{
						ideaLogger.Error("Temperature line load cannot be set on polyline");
						throw new CriticalException("Temperature line load cannot be set on polyline");
					}

					switch (opn_lineLoad.Direction)
					{
						case OpenTemperatureDirection.Transversal:
							sm_lineLoad.Direction = TemperatureDirection.Transversal;
							break;
						case OpenTemperatureDirection.Edge:
							sm_lineLoad.Direction = TemperatureDirection.Edge;
							break;
					}

					// Path points are appended to the existing Path without clearing it first, in
					// the same order as in the open model.
					foreach (Point2D p2 in opn_lineLoad.PathCoordinates.Points)
					{
						sm_lineLoad.Path.Add(new Point(p2.X, p2.Y));
					}

					foreach (CrossSectionComponentEdges ce in opn_lineLoad.ComponentsEdges)
					{
						// Each component/edge index pair becomes a new structural entry.
						CSCrossSectionComponentEdges csce = new CSCrossSectionComponentEdges(ce.ComponentIndex, ce.EdgeIndex);
						sm_lineLoad.ComponentsEdges.Add(csce);
					}
					// The curve and the expansion coefficient are taken from the open object as
					// they are, with no conversion here.
					sm_lineLoad.Curve = opn_lineLoad.TemperatureCurve;
					sm_lineLoad.ExpansionCoefficient = opn_lineLoad.ExpansionCoeficient;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies the label and then appends every curve point in order as a WPF Point.
		/// </summary>
		private bool ConvertTemperatureCurve2D(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages)
		{
			TemperatureCurve2D sm_curve = smObj as TemperatureCurve2D;
			if (sm_curve != null)
			{
				OpenTemperatureCurve2D opn_curve = openObj as OpenTemperatureCurve2D;
				if (opn_curve != null)
				{
					sm_curve.Name = opn_curve.Label;

					foreach (Point2D p2 in opn_curve.Points)
					{
						sm_curve.Add(new Point(p2.X, p2.Y));
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Builds one thermal data item for each open component entry and stores it in the
		/// structural attribute, keyed by that entry's ComponentId.
		/// </summary>
		private bool ConvertCssThermalAttribute(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages)
		{
			ComponentsThermalAttribute smThermalAttribute = smObj as ComponentsThermalAttribute;
			if (smThermalAttribute != null)
			{
				OpenCSThermalAttribute openThermalAttribute = openObj as OpenCSThermalAttribute;
				if (openThermalAttribute != null)
				{
					foreach (OpenCSComponentThermalData compData in openThermalAttribute.ComponentsThermalData)
					{
						// Each item starts with the constant conductivity value, and the
						// conductivity limit is added to it next.
						ComponentThermalDataItem data = new ComponentThermalDataItem
						{
							ConstantValueThermalConductivity = compData.ConstantValueThermalConductivity
						};
						// A limit other than Upper or Lower leaves the item's ConductivityLimit at
						// its initial value.
						switch (compData.ConductivityLimit)
						{
							case OpenThermalConductivityLimit.Upper:
								data.ConductivityLimit = ThermalConductivityLimit.Upper;
								break;
							case OpenThermalConductivityLimit.Lower:
								data.ConductivityLimit = ThermalConductivityLimit.Lower;
								break;
						}

						smThermalAttribute.ComponentThermalData.Set(
							compData.ComponentId,
							data);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Expands each open creep record into one structural item for every id in its
		/// ComponentsIds. A fresh item, and a fresh polygon, is built per id, so components listed
		/// together get equal values but separate instances.
		/// </summary>
		private bool ConvertCssCreepAttribute(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages)
		{
			ComponentsCreepCoefficientAttribute smCreepAttribute = smObj as ComponentsCreepCoefficientAttribute;
			if (smCreepAttribute != null)
			{
				OpenCSCreepCoefficientAttribute openCreepAttribute = openObj as OpenCSCreepCoefficientAttribute;
				if (openCreepAttribute != null)
				{
					foreach (OpenCSCreepCoefficientData compData in openCreepAttribute.CreepCoefficientData)
					{
						foreach (int componentId in compData.ComponentsIds)
						{
							ComponentCreepCoefficientDataItem data = new ComponentCreepCoefficientDataItem();

							// Both input-type fields are mapped the same way, Value to Value and
							// Method to Method; any other value leaves the field unset.
							switch(compData.SourceConcreteCemClass)
							{
								case OpenInputValueType.Value:
									data.SourceConcreteCemClass = InputValueType.Value;
									break;
								case OpenInputValueType.Method:
									data.SourceConcreteCemClass = InputValueType.Method;
									break;
							}

							switch (compData.DataHandlingMethod)
							{
								case OpenInputValueType.Value:
									data.DataHandlingMethod = InputValueType.Value;
									break;
								case OpenInputValueType.Method:
									data.DataHandlingMethod = InputValueType.Method;
									break;
							}
							// QPolygon is assigned only when the open data has at least one point;
							// with null or empty points the item keeps its initial QPolygon.
							if(compData.QPolygonPoints != null && compData.QPolygonPoints.Points.Count > 0)
							{
								Polygon2D poly = new Polygon2D();
								foreach (Point2D p2 in compData.QPolygonPoints.Points)
								{
									poly.Add(new Point(p2.X, p2.Y));
								}
								data.QPolygon = poly;
							}
							data.CopyQPolygonInformation = compData.CopyQPolygonInformation;
							data.DryingExposedAreaFactor = compData.DryingExposedAreaFactor;

							// Each finished item is stored under its component id.
							smCreepAttribute.ComponentCreepCoefficientData.Set(componentId, data);
						}
					}
				}
			}
			return true;
		}
	}
}

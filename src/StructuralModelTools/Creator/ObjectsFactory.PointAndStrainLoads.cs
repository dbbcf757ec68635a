/*
 * Converts open-model points on lines, point loads on lines and strain loads on lines into
 * structural-model objects, and builds polylines from members. Each converter copies the
 * InternalId and resolves the open object's reference element with ConvertReferenceElement. When
 * that element is a single segment, the converter finds the first polyline in the structural model
 * that holds that exact segment instance. It then turns the position on the segment into a
 * position along the whole polyline by summing segment lengths. When the reference is already a
 * polyline, the coefficients are copied unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.CrossSection;
using CI.Geometry3D;
using CI.Loading;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using SyneLin.MprlManager;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Structure;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
  public partial class ObjectsFactory
  {
    /// <summary>
    /// Static logger that the polyline check and all three converters use to report geometry and
    /// reference warnings.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger;

    /// <summary>
    /// Builds the polyline for a member by joining each element's Member in the order of
    /// smObj1.Elements. It reuses the container entry keyed by the member's Id, or creates a new
    /// polyline with that Id. The polyline is returned even if the continuity check below fails.
    /// </summary>
    private static IPolyLine3D CreatePolyline(StructuralModelCreator creator, OpenMessages messages, CI.StructModel.Structure.Member1D smObj1, SyneLin.OpenModel.Model.Member1D openObj1)
    {
      IPolyLine3D item1;
      IReadOnlyDictionary<int, IPolyLine3D> container = creator.StructuralModel.ModelStructure.GetContainer<IPolyLine3D>().Items;
      if (container.ContainsKey(smObj1.Id))
      {
        container.TryGetValue(smObj1.Id, out item1);
        // Clearing the reused polyline keeps segments from an earlier build from mixing with the
        // ones combined below.
        item1.Clear();
      }
      else
        item1 = creator.StructuralModel.ElementFactory.CreatePolyLine3D(smObj1.Id);
      item1.Reset();
      foreach (CI.StructModel.Structure.IElement1D element1D in smObj1.Elements)
        item1.Combine(element1D.Member);
      // Continuity is checked only when there are at least two segments. The end point of each
      // segment is compared with the start point of the next one.
      if (item1.SegmentCount > 1)
      {
        for (int index = 1; index < item1.SegmentCount; ++index)
        {
          ISegment3D segment3D1 = item1.GetSegment3D(index - 1);
          ISegment3D segment3D2 = item1.GetSegment3D(index);
          if (segment3D1.EndPoint != segment3D2.StartPoint)
          {
            ObjectsFactory.ideaLogger.LogWarning(string.Format("ObjectsFactory.CreatePolyline - The polyline created from members is not consistent. Model in IOM will be corrupted."));
            messages.AddMessage(MessagesManager.CreateMessage(MessageNumber.GeometryDoesNotMatch_67108883, openObj1, "Convertor", string.Empty, null));
            // Stopping at the first gap gives only one log warning and one GeometryDoesNotMatch
            // message per polyline, however many gaps it has.
            break;
          }
        }
      }
      return item1;
    }

    /// <summary>
    /// Maps an open PointOnLine3D onto a structural PointOnLine. If the objects have other types,
    /// or the reference element cannot be resolved, only what was set before that point is kept.
    /// The method returns true in every case.
    /// </summary>
    private bool ConvertPointOnLine3D(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      if (smObj is CI.Geometry3D.PointOnLine pointOnLine)
      {
        if (openObj is SyneLin.OpenModel.Geometry3D.PointOnLine3D openObj1)
        {
          pointOnLine.InternalId = openObj1.InternalId;
          SyneLin.OpenModel.Geometry3D.PointOnLine3D pointOnLine3D = openObj1;
          CI.Geometry3D.IElement3D smObj1 = this.ConvertReferenceElement<SyneLin.OpenModel.Geometry3D.PointOnLine3D, CI.Geometry3D.IElement3D>(creator, openObj1, "ReferenceElement", openObj1.ReferenceElement, openModel, refMap, messages);
          if (smObj1 == null)
          {
            ObjectsFactory.ideaLogger.LogWarning(string.Format("ObjectsFactory.ConvertPointOnLine3D - Reference element {0} in structural model is null and it was not possible to create it.", openObj1.ReferenceElement.TypeName, openObj1.ReferenceElement.Id));
          }
          else
          {
            // These defaults stay in place when the reference is neither a segment nor a polyline,
            // or when no polyline contains the segment. In that case the point gets
            // StartPointOffset and FromStart set to true, a coefficient of 0 and a null reference.
            IPolyLine3D son = null;
            bool flag1 = true;
            bool flag2 = true;
            double positionCoefficient = 0.0;
            if (smObj1 is ISegment3D)
            {
              ObjectsFactory.PointOnLineFinder finder = new ObjectsFactory.PointOnLineFinder()
              {
                Segment = smObj1 as ISegment3D
              };
              // The finder's ContainsSegment predicate is applied to every polyline in the
              // container, and the first match wins. A segment shared by several polylines is
              // therefore mapped onto only one of them.
              son = creator.StructuralModel.ModelStructure.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault<IPolyLine3D>(new Func<IPolyLine3D, bool>(finder.ContainsSegment));
              if (son != null)
              {
                double num1 = 0.0;
                double num2 = 0.0;
                double num3 = 0.0;
                bool flag3 = false;
                // Segments are matched by reference identity. num1 collects the total length, num2
                // the length before the target segment, and num3 the target's own length. For
                // example, with lengths 2, 3 and 5 and the middle segment as target, num2 is 2,
                // num3 is 3 and num1 is 10.
                for (int index = 0; index < son.SegmentCount; ++index)
                {
                  ISegment3D segment3D = son.GetSegment3D(index);
                  double length = segment3D.GetLength();
                  if (object.ReferenceEquals(segment3D, finder.Segment))
                  {
                    num3 = length;
                    flag3 = true;
                  }
                  if (!flag3)
                    num2 += length;
                  num1 += length;
                }
                flag1 = pointOnLine3D.StartPointOffset;
                flag2 = pointOnLine3D.FromStart;
                positionCoefficient = pointOnLine3D.PositionCoefficient;
                // With relative offsets and the lengths 2, 3, 5 from above, c = 0.5 gives (2 +
                // 1.5) / 10 = 0.35 from the start, or (10 − 2 − 1.5) / 10 = 0.65 otherwise.
                // Without StartPointOffset the result is not divided by the total, so from the
                // start it is 2 + c.
                if (pointOnLine3D.StartPointOffset)
                {
                  if (pointOnLine3D.FromStart)
                    positionCoefficient = (num2 + positionCoefficient * num3) / num1;
                  else
                    positionCoefficient = (num1 - num2 - positionCoefficient * num3) / num1;
                }
                else if (pointOnLine3D.FromStart)
                  positionCoefficient = num2 + positionCoefficient;
                else
                  positionCoefficient = num1 - num2 - positionCoefficient * num3;
              }
            }
            else if (smObj1 is IPolyLine3D)
            {
              // The reference already spans the whole polyline, so the open values need no
              // rescaling.
              son = smObj1 as IPolyLine3D;
              flag1 = pointOnLine3D.StartPointOffset;
              flag2 = pointOnLine3D.FromStart;
              positionCoefficient = pointOnLine3D.PositionCoefficient;
            }
            pointOnLine.StartPointOffset = flag1;
            pointOnLine.FromStart = flag2;
            pointOnLine.PositionCoefficient = positionCoefficient;
            pointOnLine.ReferenceElement = son;
          }
        }
      }
      // Returns true whatever happened, so a missing reference shows only in the log.
      return true;
    }

    /// <summary>
    /// Maps an open PointLoadOnLine onto the structural load. The position is handled like
    /// ConvertPointOnLine3D but with only the relative, from-start formula. The direction and load
    /// data are copied even when the reference cannot be resolved.
    /// </summary>
    private bool ConvertPointLoadOnLine(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      SyneLin.OpenModel.OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      if (smObj is CI.StructModel.Loading.PointLoadOnLine pointLoadOnLine1)
      {
        if (openObj is SyneLin.OpenModel.Loading.PointLoadOnLine openObj1)
        {
          pointLoadOnLine1.InternalId = openObj1.InternalId;
          CI.StructModel.Loading.PointLoadOnLine pointLoadOnLine2 = pointLoadOnLine1;
          CI.Geometry3D.IElement3D smObj1 = this.ConvertReferenceElement<SyneLin.OpenModel.Loading.PointLoadOnLine, CI.Geometry3D.IElement3D>(creator, openObj1, "ReferenceElement", openObj1.ReferenceElement, openModel, refMap, messages);
          if (smObj1 == null)
          {
            ObjectsFactory.ideaLogger.LogWarning(string.Format("ObjectsFactory.ConvertPointLoadOnLine - Reference element {0} in structural model is null and it was not possible to create it.", openObj1.ReferenceElement.TypeName, openObj1.ReferenceElement.Id));
          }
          else
          {
            IPolyLine3D polyLine3D = null;
            // If no containing polyline is found, or the reference is neither kind, the
            // coefficient stays 0 and the reference stays null.
            double positionCoefficient = 0.0;
            if (smObj1 is ISegment3D)
            {
              ObjectsFactory.PointLoadFinder finder = new ObjectsFactory.PointLoadFinder()
              {
                Segment = smObj1 as ISegment3D
              };
              polyLine3D = creator.StructuralModel.ModelStructure.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault<IPolyLine3D>(new Func<IPolyLine3D, bool>(finder.ContainsSegment));
              if (polyLine3D != null)
              {
                double num1 = 0.0;
                double num2 = 0.0;
                double num3 = 0.0;
                bool flag = false;
                for (int index = 0; index < polyLine3D.SegmentCount; ++index)
                {
                  ISegment3D segment3D = polyLine3D.GetSegment3D(index);
                  double length = segment3D.GetLength();
                  if (object.ReferenceEquals(segment3D, finder.Segment))
                  {
                    num3 = length;
                    flag = true;
                  }
                  if (!flag)
                    num2 += length;
                  num1 += length;
                }
                positionCoefficient = openObj1.PositionCoefficient;
                // Example with segment lengths 2, 3 and 5, the middle one targeted: a coefficient
                // of 0.25 becomes (2 + 0.75) / 10 = 0.275 of the polyline.
                positionCoefficient = (num2 + positionCoefficient * num3) / num1;
              }
            }
            else if (smObj1 is IPolyLine3D)
            {
              polyLine3D = smObj1 as IPolyLine3D;
              positionCoefficient = openObj1.PositionCoefficient;
            }
            pointLoadOnLine2.PositionCoefficient = positionCoefficient;
            pointLoadOnLine1.ReferenceElement = polyLine3D;
          }
          // Only LocalAxes and GlobalAxes are mapped. Any other direction value leaves the
          // structural load's Direction as it was.
          switch (openObj1.Direction)
          {
            case SyneLin.OpenModel.Loading.LoadDirection.LocalAxes:
              pointLoadOnLine1.Direction = CI.StructModel.Loading.LoadDirection.LocalAxes;
              break;
            case SyneLin.OpenModel.Loading.LoadDirection.GlobalAxes:
              pointLoadOnLine1.Direction = CI.StructModel.Loading.LoadDirection.GlobalAxes;
              break;
          }
          // These properties are copied one to one, outside the reference branch, so they are set
          // even when the reference is null.
          pointLoadOnLine1.ApplyLocationOption = openObj1.ApplyLocationOption;
          pointLoadOnLine1.ActionType = openObj1.EffectType;
          pointLoadOnLine1.LoadData = openObj1.LoadDataType;
          pointLoadOnLine1.Load = openObj1.Load;
          pointLoadOnLine1.PointLoadType = openObj1.PointLoadType;
          pointLoadOnLine1.LoadCaseNumber = openObj1.LoadCaseNumber;
          pointLoadOnLine1.LoadPointType = openObj1.LoadPointType;
          pointLoadOnLine1.ShearFactor = openObj1.ShearFactor;
        }
      }
      return true;
    }

    /// <summary>
    /// Maps an open StrainLoadOnLine onto the structural one. The start and end coefficients are
    /// both converted from segment positions to polyline positions, and the start and end strain
    /// values are rebuilt. Like the other converters, it always returns true.
    /// </summary>
    private bool ConvertStrainLoadOnLine(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      SyneLin.OpenModel.OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      if (smObj is CI.StructModel.Loading.StrainLoadOnLine strainLoadOnLine1)
      {
        if (openObj is SyneLin.OpenModel.Loading.StrainLoadOnLine openObj1)
        {
          strainLoadOnLine1.InternalId = openObj1.InternalId;
          CI.StructModel.Loading.StrainLoadOnLine strainLoadOnLine2 = strainLoadOnLine1;
          CI.Geometry3D.IElement3D smObj1 = this.ConvertReferenceElement<SyneLin.OpenModel.Loading.StrainLoadOnLine, CI.Geometry3D.IElement3D>(creator, openObj1, "ReferenceElement", openObj1.ReferenceElement, openModel, refMap, messages);
          if (smObj1 == null)
          {
            ObjectsFactory.ideaLogger.LogWarning(string.Format("ObjectsFactory.ConvertStrainLoadOnLine - Reference element {0} in structural model is null and it was not possible to create it.", openObj1.ReferenceElement.TypeName, openObj1.ReferenceElement.Id));
          }
          else
          {
            IPolyLine3D polyLine3D = null;
            // num1 and num2 hold the start and end coefficients. They stay 0 when no polyline can
            // be found.
            double num1 = 0.0;
            double num2 = 0.0;
            if (smObj1 is ISegment3D)
            {
              ObjectsFactory.SegmentInPolyLineFilterThree finder = new ObjectsFactory.SegmentInPolyLineFilterThree()
              {
                Segment = smObj1 as ISegment3D
              };
              polyLine3D = creator.StructuralModel.ModelStructure.GetContainer<IPolyLine3D>().Items.Values.FirstOrDefault<IPolyLine3D>(new Func<IPolyLine3D, bool>(finder.ContainsSegment));
              if (polyLine3D != null)
              {
                double num3 = 0.0;
                double num4 = 0.0;
                double num5 = 0.0;
                bool flag = false;
                for (int index = 0; index < polyLine3D.SegmentCount; ++index)
                {
                  ISegment3D segment3D = polyLine3D.GetSegment3D(index);
                  double length = segment3D.GetLength();
                  if (object.ReferenceEquals(segment3D, finder.Segment))
                  {
                    num5 = length;
                    flag = true;
                  }
                  if (!flag)
                    num4 += length;
                  num3 += length;
                }
                num1 = openObj1.StartPositionCoefficient;
                // Both ends use the same relative, from-start mapping. Example with lengths 2, 3,
                // 5 and the middle segment: start 0 and end 1 become 0.2 and 0.5, covering exactly
                // that segment's span.
                num1 = (num4 + num1 * num5) / num3;
                num2 = openObj1.EndPositionCoefficient;
                num2 = (num4 + num2 * num5) / num3;
              }
            }
            else if (smObj1 is IPolyLine3D)
            {
              polyLine3D = smObj1 as IPolyLine3D;
              num1 = openObj1.StartPositionCoefficient;
              num2 = openObj1.EndPositionCoefficient;
            }
            strainLoadOnLine2.StartPositionCoefficient = num1;
            strainLoadOnLine2.EndPositionCoefficient = num2;
            strainLoadOnLine1.ReferenceElement = polyLine3D;
          }
          // The start and end strains are built as new StrainImpulse objects from the open
          // object's six components. This runs even when the reference element could not be
          // resolved.
          strainLoadOnLine1.StrainLoad = new CI.StructModel.Loading.StrainImpulse(openObj1.StrainLoad.Xx, openObj1.StrainLoad.Yy, openObj1.StrainLoad.Zy, openObj1.StrainLoad.Zz, openObj1.StrainLoad.Yz, openObj1.StrainLoad.Gamma);
          strainLoadOnLine1.EndStrainLoad = new CI.StructModel.Loading.StrainImpulse(openObj1.EndStrainLoad.Xx, openObj1.EndStrainLoad.Yy, openObj1.EndStrainLoad.Zy, openObj1.EndStrainLoad.Zz, openObj1.EndStrainLoad.Yz, openObj1.EndStrainLoad.Gamma);
        }
      }
      return true;
    }
  }
}

/*
 * Builds a connected beam segment in a connection model from creation parameters, then checks the
 * result and records warnings. Execute reads the original center line and cross-section, adjusts
 * mesh ratio, division count and effective-web flag from the context, and checks any explicit
 * placement frame. It then creates either a cross-section beam or a steel beam, depending on
 * whether any component is concrete. After copying flags and names onto the beam, it rejects a
 * degenerate center line or a rotated section. Finally, intersecting thin-wall components add a
 * warning to the context rather than an exception.
 */
using System;
using PrideZa.Diagnostics;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using System.Linq;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using System.Runtime.InteropServices;
using CI.Geometry2D;
using GALVENO.Services.NonConformity;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Commands
{
	#region CreateSegmentCommand

	[Guid("0EFB645E-FF7C-4DA6-BFA1-B7FC2E568C09")]
	public class CreateSegmentCommand : ConnectionCommandBase
	{
		public CreateSegmentCommand()
		{
		}
		private static readonly IIdeaLogger logger = LoggerCreator.CreateIdeaLogger("<logger-name>", default(LoggerCreationOptions));

		/// <summary>
		/// Delegates to the static Execute so the same logic can be called without a command
		/// instance.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			return Execute(context, param, model);
		}

		/// <summary>
		/// Throws when param is not an ICreateSegmentParam; param is also read as IBeamProperties,
		/// whose mesh ratio, division count and placement this method may overwrite.
		/// </summary>
		public static IConnectedBeam Execute(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			ICreateSegmentParam createParam = param as ICreateSegmentParam;
			if (createParam == null)
			{
				throw new Exception(Resource.StrErrCreateBeamParamNull);
			}

			logger.Error(string.Format("CreateBeamWithLCS", createParam?.ReferenceElementId), null);

			CI.StructModel.Libraries.CrossSection.ICssCenterLine centerLine = ConnectedBeamTools.GetOriginalCenterLine(context, createParam, out CI.StructModel.Libraries.CrossSection.ICrossSection originalCrossSection);

			IBeamProperties beamParams = param as IBeamProperties;

			bool isElasticSectionSet = false;
			bool isElasticSectionUsed = false;
			if (originalCrossSection != null)
			{ 
				isElasticSectionSet = ConnectedBeamTools.IsElasticSectionAvailable(originalCrossSection);

				// A ratio equal to 1E-9 under MathTools.EqualD is replaced by 10 × MeshSizeFactor
				// rounded to three places (factor 0.25 gives 2.5), and the beam is then marked as
				// using the elastic section.
				if (MathTools.EqualD(beamParams.MeshSizeRatio, 1E-9))
				{
					beamParams.MeshSizeRatio = MathTools.Round(10.0 * context.MeshSizeFactor, 3);
					isElasticSectionUsed = true;
				}
				else
				{ 
					isElasticSectionUsed = false;
				}

			}

			bool includeEffectiveWeb = false;
			// An ActiveElementId of -1 means no active element; the effective web is then included
			// only for beams whose storage usage is not Common.
			if (context.ActiveElementId != -1)
			{
				if (context.ActiveElementId == createParam.ReferenceElementId)
				{
					includeEffectiveWeb = true;
					// For connection point 0 on the active element, zero eccentricity (within
					// 1e-10) gives two divisions and any other value gives one.
					if (createParam.ConnectionPointId == 0)
					{
						if (MathTools.EqualD(createParam.Eccentricity, 0.0, 1e-10))
						{
							beamParams.DivisionCount = 2;
						}
						else
						{
							beamParams.DivisionCount = 1;
						}
					}
				}
			}
			else
			{
				if (beamParams.UsageInStorage != ModelElementUsage.Common)
				{
					includeEffectiveWeb = true;
				}
			}

			// The cross-section is needed by everything below, so a missing one stops creation
			// after the flags above were worked out.
			if (originalCrossSection == null)
			{
				logger.Error("Original cross-section is missing.", null);
				throw ExceptionFactory.CreateInvalidOperationException(ExceptionMessageProvider.Unexpected());
			}

			var isBothFlangeSymetry = originalCrossSection.IsBothFlangeSymetry();

			Matrix44 lcs;
			Vector3D crossXY;
			Vector3D crossXZ;
			Vector3D crossYZ;
			#region lcs;
			// Only an explicit Lcs placement is checked: the products of each axis pair are taken,
			// and if any has a length equal to 1E-9 under EqualD, the frame is rejected.
			if (beamParams.PlacementType == PlacementDefinitionType.Lcs)
			{
				lcs = beamParams.GetPlacementLcs();
				crossXY = lcs.GetX() * lcs.GetY();
				crossXZ = lcs.GetX() * lcs.GetZ();
				crossYZ = lcs.GetY() * lcs.GetZ();
				if (MathTools.EqualD(crossXY.Length, 1E-9) || MathTools.EqualD(crossXZ.Length, 1E-9) || MathTools.EqualD(crossYZ.Length, 1E-9))
				{
					throw ExceptionFactory.CreateInvalidOperationException(ExceptionMessageProvider.PlacementLcsIsNotCorrect());
				}
			}
			#endregion
			// A concrete material in any component routes creation through the cross-section path;
			// otherwise the steel path, which also takes the center line and flange symmetry, is
			// used.
			IConnectedBeam resultBeam = originalCrossSection.CrossSectionComponent.Components.Any(a => a.Material is IMatConcrete)
				? ConnectedBeamTools.CreateCrossSectionBeamWithLcsCore(context, model, beamParams, originalCrossSection, true)
				: BeamFactory.CreateSteelBeamWithLcsCore(context, model, centerLine, beamParams, originalCrossSection, isBothFlangeSymetry, true);

			resultBeam.IsSectionChanged = isElasticSectionUsed;
			resultBeam.OriginalCrossSection = originalCrossSection;
			resultBeam.IsElasticSectionSet = isElasticSectionSet;
			resultBeam.IsIncludeEffectiveWeb = includeEffectiveWeb;

			// Only an empty label is replaced, with the default beam name followed by the new
			// beam's id, for example "<name> 7".
			if (String.IsNullOrEmpty(createParam.Label))
			{
				resultBeam.Label = string.Format("{0} {1}", Resource.StrBeamDefaultName, resultBeam.Id);
			}

			resultBeam.Name = createParam.Name;
			resultBeam.BeamType = BeamType.Structural;
			resultBeam.InnerType = createParam.InnerType;
			resultBeam.TranslucenOpacity = createParam.TranslucenOpacity;

			if (resultBeam.CenterLine == null)
			{
				logger.Error("Beam centerline is missing.", null);
				throw ExceptionFactory.CreateInvalidOperationException(ExceptionMessageProvider.Unexpected());
			}

			bool isCenterLineCorrect = false;
			// Direction, normal Y and normal Z are tested in turn; each must have length 1 within
			// 0.0001, and the first one that fails leaves the flag false.
			Vector3D direction = resultBeam.CenterLine.GetDirection();
			if (MathTools.EqualD(direction.Length, 1.0, 0.0001))
			{ 
				direction = resultBeam.CenterLine.GetNormalY();
				if (MathTools.EqualD(direction.Length, 1.0, 0.0001))
				{
					direction = resultBeam.CenterLine.GetNormalZ();
					isCenterLineCorrect = MathTools.EqualD(direction.Length, 1.0, 0.0001);
				}
			}

			if (!isCenterLineCorrect)
			{
				// vyhodit vyjimku
				logger.Error("Beam centerline is not correct(to short).", null);
				throw ExceptionFactory.CreateInvalidOperationException(ExceptionMessageProvider.Unexpected());
			}

			// Any section rotation above 0.001 is refused.
			if (MathTools.IsGreater(resultBeam.CrossSection.GetRotationAngle(), 0.001, 1e-10))
			{
				logger.Error("The cross-section is rotated.", null);
				throw ExceptionFactory.CreateInvalidOperationException(ExceptionMessageProvider.Unexpected());
			}

			AddCreateBeamSegmentCommandWarningsCore(context, resultBeam);

			return resultBeam;
		}

		/// <summary>
		/// Returns early when the original section has fewer than two components, and checks for
		/// overlaps only when at least one component is a thin-wall steel shape.
		/// </summary>
		private static void AddCreateBeamSegmentCommandWarningsCore(IScriptExecutionContext context, IConnectedBeam resultBeam)
		{
			int ix = 0;
			int jx = 0;
			CI.StructModel.Libraries.CrossSection.ICrossSection originalCs = resultBeam.OriginalCrossSection;
			var currentComponents = originalCs.CrossSectionComponent.Components;
			if (currentComponents.Count <= 1)
			{
				return;
			}
			else
			{
				if (currentComponents.Any(_ => _.Geometry is CssSteelShapeThinWall))
				{
					// Every ordered pair of distinct components is built, so each pair is tested
					// in both directions.
					var allPairComponents = currentComponents.SelectMany(_ => currentComponents, (first, second) => new { first, second })
						.Where(_ => _.first != _.second)
						.Select(_ => (_.first, _.second));
					bool hasCollision = false;
					foreach (var comPair in allPairComponents)
					{
						var polyLine1 = comPair.first.Geometry.GetPolyLine();
						var polyLine2 = comPair.second.Geometry.GetPolyLine();
						IdaComPoint2D lastPoint = polyLine2.StartPoint;
						// A collision is found when both the start and end point of one segment of
						// the second polyline meet the first polyline within 1e-05; the index
						// outputs ix and jx are reused across all calls.
						foreach (ISegment2D seg2 in polyLine2.GetSegments())
						{
							if (polyLine1.Intersection(lastPoint.GetAsIdeaPoint(), ref ix, 1e-05))
							{
								if (polyLine1.Intersection(seg2.EndPoint.GetAsIdeaPoint(), ref jx, 1e-05))
								{
									hasCollision = true;
									break;
								}
							}
							lastPoint = seg2.EndPoint;
						}
						if (hasCollision)
						{
							break;
						}
					}
					if (hasCollision)
					{
						string msg = string.Format(Resource.StrErrCreateBeamParComponentsAreIntersecting, resultBeam.Name, resultBeam.OriginalCrossSection.Id, resultBeam.OriginalCrossSection.Name);
						string errorCode = Resource.CodeCreateBeamParComponentsAreIntersecting;
						// The warning gets the default severity and a beam id equal to the negated
						// maximum id from the context.
						OperationError warning = new OperationError(msg);
						warning.SetSeverity(default(NonConformitySeverity));
						warning.SetBeamId(-context.GetMaxID());
						warning.SetErrorCode(errorCode);
						context.OperationWarningCollection.Add(warning);
					}
				}
			}
		}
	}
	#endregion
}

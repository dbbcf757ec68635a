/*
 * Draws a connection point as a point entity in the 3D view. PrepareDrawEntity first refreshes
 * IsSelected from the setup's selected items and the cube's group flag, then passes this object to
 * the hollow-point draw strategy, which reads its color, size, axes and labels. Once the cube is
 * selected, PrepareAssociatedDrawEntities adds a solid point on top. Size and axes are derived
 * from the connected members, and any failure falls back to defaults.
 */
using CI;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.Presenter;
using CI.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using StrategyFactory = CI.PresentationStrategy.StrategyFactory;

namespace SyneLin.ConnectionPresenter
{
	internal class ConnectionCubePresenter : IPresenter, ICubeDrawStrategyData
	{
		/// <summary>
		/// Label and Point read this field, which is captured once in the constructor, while
		/// DataElement reads and writes the cube's own property.
		/// </summary>
		private IConnectionPoint connectionPoint;
		private ConnectionCube connectionCube;
		private IConnectionPresenterSetup smpSetup;

		internal ConnectionCubePresenter(ConnectionCube connectionCube, IConnectionPresenterSetup smpSetup)
		{
			this.connectionCube = connectionCube;
			this.connectionPoint = connectionCube.ConnectionPoint;

			this.smpSetup = smpSetup;
		}

		public System.Windows.Media.Color Color
		{
			get
			{
				// Without a palette the color stays brown whatever the selection state is.
				System.Windows.Media.Color retColor = System.Windows.Media.Color.FromArgb(System.Windows.Media.Colors.Brown.A, System.Windows.Media.Colors.Brown.R, System.Windows.Media.Colors.Brown.G, System.Windows.Media.Colors.Brown.B);

				if (smpSetup.PaletteSetting != null)
				{
					// Gold is used when the cube is selected and belongs to the selected group, or
					// when it belongs to the highlighted group and is not selected. Otherwise a
					// highlighted or selected cube takes the palette's current color. Because
					// InitializePropertiesAccToSetup sets IsSelected for every cube in the
					// selected group, the first case holds for such cubes after preparation.
					if ((connectionCube.IsInSelectedGroup && IsSelected) || (connectionCube.IsInHighlightedGroup && !IsSelected))
						retColor = System.Windows.Media.Color.FromArgb(255, 230, 190, 0);
					else if (IsHighLighted || IsSelected)
						retColor = smpSetup.PaletteSetting.Current;
				}

				return retColor;
			}
		}

		public CI.DataModel.IModelItem DataElement
		{
			get
			{
				// Returns the connection point, not the cube, so setup selection lookups and picks
				// on associated entities map to the connection point.
				return connectionCube.ConnectionPoint;
			}
			set
			{
				connectionCube.ConnectionPoint = value as IConnectionPoint;
			}
		}

		public bool FillLabelBackGround
		{
			get
			{
				return false;
			}
		}

		public string FontFamilyName
		{
			get
			{
				return "Tahoma";
			}
		}

		public float FontSize
		{
			get
			{
				return 10f;
			}
		}

		/// <summary>
		/// Gets colors of mesh entity
		/// </summary>
		public System.Windows.Media.Color MeshColor => GetMeshColorBasedOnCalcStatus();

		public bool Hollow
		{
			get
			{
				return false;
			}
		}

		public bool IsHighLighted { get; private set; }

		/// <summary>
		/// Node is selected or not
		/// </summary>
		public bool IsSelected { get; private set; } = false;

		/// <summary>
		/// A cube that is selected or in the highlighted group is drawn with weight 3; all others
		/// use 1.
		/// </summary>
		public float LineWeight => (IsSelected || connectionCube.IsInHighlightedGroup) ? 3f : 1f;

		public string Label
		{
			get
			{
				// Returns no label when the setup is missing or connection labels are off.
				if (!(smpSetup?.DrawConnectionLabel ?? false))
					return null;

				return connectionPoint.Name;
			}
		}

		public string GroupLabel
		{
			get
			{
				if (!(smpSetup?.DrawGroupLabel ?? false))
					return null;

				return connectionCube.ConnectionGroupName;
			}
		}

		public System.Windows.Media.Color LabelBackgroundColor
		{
			get
			{
				return System.Windows.Media.Color.FromArgb(255, 250, 240, 230);
			}
		}

		public System.Windows.Media.Color LabelColor
		{
			get
			{
				return System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
			}
		}

		/// <summary>
		/// Both axes recompute the local matrix on every read.
		/// </summary>
		public Vector3D LocalX
		{
			get
			{
				return GetLocalMatrix().AxisX;
			}
		}

		public Vector3D LocalY
		{
			get
			{
				return GetLocalMatrix().AxisY;
			}
		}

		public double OffsetX
		{
			get
			{
				return 0;
			}
		}

		public double OffsetY
		{
			get
			{
				return 0;
			}
		}

		public double OffsetZ
		{
			get
			{
				return 0;
			}
		}

		public IPoint3D Point
		{
			get
			{
				return connectionPoint.Node;
			}
		}

		public double Radius
		{
			get
			{
				return 0.1;
			}
		}

		public double RotationX
		{
			get
			{
				return 0;
			}
		}

		public double RotationY
		{
			get
			{
				return 0;
			}
		}

		public double RotationZ
		{
			get
			{
				return 0;
			}
		}

		public double ScaleXYZ
		{
			get
			{
				// Falls back to a scale of 1 when no setup or scale is given.
				return smpSetup?.ConnectionScaleXYZ ?? 1;
			}
		}

		public double Size
		{
			get
			{
				return GetSize();
			}
		}

		public Enum TypeStrategy
		{
			get
			{
				return PointStrategyTypes.HollowPoint;
			}
		}

		public int UniqueID
		{
			get
			{
				// The class does not override GetHashCode, so this identifies the presenter object
				// itself. A new presenter for the same connection point normally gets a different
				// ID.
				return GetHashCode();
			}
		}

		/// <summary>
		/// Only a selected cube gets the extra solid point. That point is not marked selected and
		/// points back to the connection point. Null is returned when the cube is not selected or
		/// no strategy is found.
		/// </summary>
		public IList<IDrawEntity> PrepareAssociatedDrawEntities()
		{
			if (IsSelected)
			{
				IDrawStrategy pointStrategy = StrategyFactory.GetPointStrategy(PointStrategyTypes.SolidPoint);

				if (pointStrategy != null)
				{
					IDrawEntity solidDrawElement = pointStrategy.BuildDrawElement(this);
					solidDrawElement.EntitySelected = false;
					solidDrawElement.DataElement = DataElement.AsArray();
					return new IDrawEntity[] { solidDrawElement };
				}
			}

			return null;
		}

		public IDrawEntity PrepareDrawEntity()
		{
			// Must run before building the entity, because Color, LineWeight and
			// PrepareAssociatedDrawEntities all read IsSelected.
			this.InitializePropertiesAccToSetup();
			IDrawStrategy pointStrategy = StrategyFactory.GetPointStrategy(this.TypeStrategy);

			if (pointStrategy != null)
			{
				IDrawEntity drawEntity = pointStrategy.BuildDrawElement(this);
				drawEntity.EntitySelectable = true;
				return drawEntity;
			}

			return null;
		}

		/// <summary>
		/// Gets local Matrix of ConnectionPoint. If it is possible use local Matrix from bearing member otherwise use local Matrix of first member.
		/// If connectionPoint doesn't have anny connectedMember, method return identity martix
		/// </summary>
		/// <returns></returns>
		private IMatrix44 GetLocalMatrix()
		{
			try
			{
				// Prefers the first bearing member and otherwise takes the first connected member
				// in order.
				IConnectedMember connectedMember = connectionPoint?.ConnectedMembers()?.FirstOrDefault(cm => cm.IsBearing) ?? connectionPoint?.ConnectedMembers()?.FirstOrDefault();
				IDesignMember designMember = connectedMember?.GetDesignMember() as IDesignMember;
				IMember1D member1D = designMember?.Members?.FirstOrDefault() as IMember1D;

				// Uses the LCS at position 0 of the first 1D member. Any other result, or any
				// exception, falls through to a new Matrix44.
				if (member1D?.GetLcsOnPosition(0) is IMatrix44 matrix)
					return matrix;
			}
			catch
			{ }

			return new Matrix44();
		}

		/// <summary>
		/// Gets size of cube from the largest cross-section of connected members, otherwise use default value
		/// </summary>
		/// <returns></returns>
		private double GetSize()
		{
			try
			{
				if (connectionPoint?.ConnectedMembers()?.Any() == true)
				{
					// Each member gives the larger side of the bounds of its first element's begin
					// cross-section, or -1 when it has none. For example, sections of 0.3×0.15 and
					// 0.2×0.4 give 0.4, so the size is 0.41. If no member yields a section, or an
					// exception occurs, the size is 0.5.
					double size = connectionPoint.ConnectedMembers().Max(cm =>
					{
						if (cm.GetDesignMember() is IDesignMember designMember && designMember.Members?.FirstOrDefault() is IMember1D member1D)
							if (member1D.Elements1D?.Count > 0 && member1D.Elements1D[0].CrossSectionBegin is { } crossSection)
							{
								System.Windows.Rect bounds = crossSection.Bounds;
								return Math.Max(bounds.Width, bounds.Height);
							}

						return -1;
					});

					if (size > 0)
						return size + 0.01;
				}
			}
			catch
			{ }

			return 0.5;
		}

		private void InitializePropertiesAccToSetup()
		{
			// Reset on each preparation so that a deselected cube does not keep its old state.
			this.IsSelected = false;

			// The lookup uses DataElement, which is the connection point and not the cube.
			if (smpSetup.SelectedItems.Contains(this.DataElement) || connectionCube.IsInSelectedGroup)
			{
				this.IsSelected = true;
			}
		}

		private System.Windows.Media.Color GetMeshColorBasedOnCalcStatus()
		{
			// Colors for computed statuses share alpha 130, so the mesh is partly transparent.
			switch (connectionCube.CalculationStatus)
			{
				case CalculationStatus.Designed:
					return System.Windows.Media.Color.FromArgb(130, 121, 153, 193);
				case CalculationStatus.PassedCalculation:
					return System.Windows.Media.Color.FromArgb(130, 100, 148, 90);
				case CalculationStatus.FailedCalculation:
					return System.Windows.Media.Color.FromArgb(130, 227, 133, 136);
				case CalculationStatus.Skipped:
					return System.Windows.Media.Color.FromArgb(130, 180, 180, 180);
				case CalculationStatus.NotDesigned:
				default:
					{
						// NotDesigned and unknown statuses take the frame color with alpha 0,
						// which leaves the mesh fully transparent.
						var colorNotDesigned = this.Color;
						colorNotDesigned.A = 0;
						return colorNotDesigned;
					}
			}
		}
	}
}

/*
 * Saves the trimmer's current geometry as an XML template and loads a chosen template back into
 * the model. It also runs the load-combination settings dialog. On save, the begin and end
 * coordinates of the members become points numbered from 1, and members and load-width zones refer
 * to those points by id. On load, UpdateUniversalData rebuilds the X and Y position grids,
 * supports, members and zones from the template's points, then regenerates load areas, connections
 * and struts. OnRunSelectTemplateCommand turns error validation off around that rebuild, then
 * deletes results and redraws the scene.
 */
using CI;
using MyToolkit.Command;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Views;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using IInteractionRequest = Prism.Interactivity.InteractionRequest.IInteractionRequest;
using Point = Pelvilor.DataModel.Universal.Point;

namespace Pelvilor.Universal.ViewModels
{
	internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
	{
		/// <summary>
		/// The loop shows the name dialog again when the user declines to overwrite an existing
		/// file. It ends on cancel, on saving a new file, or on a confirmed overwrite. The same
		/// TemplateName instance is bound to each new dialog.
		/// </summary>
		void OnRunSaveTemplateCommand()
		{
			var templateName = new TemplateName();
			while (true)
			{
				var dialog = new DialogWindow(true)
				{
					Title = Pelvilor.Resources.Properties.Resources.UM_SaveTemplateAs,
					Button = MessageBoxButton.OKCancel,
					Content = new SaveTemplateFile() { DataContext = templateName },
				};

				// ShowDialog returns a nullable bool, so only an explicit true saves; false or
				// null leaves the loop.
				var result = dialog.ShowDialog();

				if (result == true)
				{
					var templateData = new UniversalModuleDataTemplate();
					UniversalModuleBaseTemplate templateBase = null;
					// Systems other than Wall and Floor fall back to a roof template, the same as
					// Roof.
					switch (UniversalDataSystem)
					{
						case UniversalDataSystem.Roof:
							{
								templateBase = new RoofTemplate();
								break;
							}
						case UniversalDataSystem.Wall:
							{
								templateBase = new WallTemplate();
								break;
							}
						case UniversalDataSystem.Floor:
							{
								templateBase = new MezzanineTemplate();
								break;
							}
						default:
							{
								templateBase = new RoofTemplate();
								break;
							}
					}

					templateData.Data = templateBase;
					templateBase.Name = templateName.Name;
					templateBase.Members = new List<Member>();

					templateBase.Members = new List<Member>();
					templateBase.Points = new List<Point>();
					// UpdateUniversalData reads X back into Width and Y back into Length, so the
					// pairing must match on both sides.
					templateBase.Dimensions = new Dimensions() { X = Width, Y = Length };
					var points = new List<Point>();
					// Each member adds its begin point (X1, Y1) and its end point (X2, Y2). A
					// point is skipped only when a point already in the list compares equal to it
					// with ==.
					foreach (var m in Geometry.Members)
					{
						var cp = CenterPoint(m.X1.Position, m.Y1.Position);
						if (points.FirstOrDefault(p => p == cp) == null)
						{
							points.Add(cp);
						}

						cp = CenterPoint(m.X2.Position, m.Y2.Position);
						if (points.FirstOrDefault(p => p == cp) == null)
						{
							points.Add(cp);
						}
					}

					// Ids start at 1 in the order points were first met. For example, members
					// (0,0)-(6,0) and (6,0)-(6,3) give ids 1, 2 and 3 when the shared end is
					// matched.
					var id = 1;
					foreach (var p in points)
					{
						p.Id = id;
						id++;
						templateBase.Points.Add(p);
					}

					foreach (var m in Geometry.Members)
					{
						var cpB = CenterPoint(m.X1.Position, m.Y1.Position);
						var cpE = CenterPoint(m.X2.Position, m.Y2.Position);
						// Find returns the first point with exactly these coordinates, so a member
						// always refers to the lowest id at that spot. The values are found
						// because they come from the same positions used to build the list.
						var begin = templateBase.Points.Find(p => p.X == cpB.X && p.Y == cpB.Y);
						var end = templateBase.Points.Find(p => p.X == cpE.X && p.Y == cpE.Y);

						var newMember = new Member()
						{
							Id = m.Id,
							Name = m.Name,
							DeflectionLimit = m.DeflectionLimit,
							DoubleProfile = m.DoubleProfile,
							LevelOfCalculation = m.LevelOfCalculation,
							Stability = m.PurlinStability,
							BeginPoint = begin.Id,
							EndPoint = end.Id,
						};

						templateBase.Members.Add(newMember);

						var isHorizontal = Pelvilor.DataModel.Universal.MemberDataHelper.IsHorizontal(m);

						newMember.LoadWidthLeft = new List<Zone>();
						newMember.LoadWidthRight = new List<Zone>();

						// Horizontal members find their zone ends by X position and all
						// other members by Y position. Loading reads the zones back
						// along X for horizontal members and along Y otherwise, so these two
						// choices must stay paired.
						foreach (var zone in m.LoadWidthLeft)
						{
							if (isHorizontal)
							{
								// A zone end is matched on one coordinate only, so it takes the
								// first point with that X, whatever its Y. If no point has that
								// coordinate, Find returns null and reading Id throws.
								begin = templateBase.Points.Find(p => p.X == zone.BeginPoint.Position);
								end = templateBase.Points.Find(p => p.X == zone.EndPoint.Position);
							}
							else
							{
								begin = templateBase.Points.Find(p => p.Y == zone.BeginPoint.Position);
								end = templateBase.Points.Find(p => p.Y == zone.EndPoint.Position);
							}

							newMember.LoadWidthLeft.Add(new Zone
							{
								RelatedMemberId = zone.RelatedMemberId,
								Distance = zone.Distance,
								BeginPoint = begin.Id,
								EndPoint = end.Id
							});
						}

						foreach (var zone in m.LoadWidthRight)
						{
							if (isHorizontal)
							{
								begin = templateBase.Points.Find(p => p.X == zone.BeginPoint.Position);
								end = templateBase.Points.Find(p => p.X == zone.EndPoint.Position);
							}
							else
							{
								begin = templateBase.Points.Find(p => p.Y == zone.BeginPoint.Position);
								end = templateBase.Points.Find(p => p.Y == zone.EndPoint.Position);
							}

							newMember.LoadWidthRight.Add(new Zone
							{
								RelatedMemberId = zone.RelatedMemberId,
								Distance = zone.Distance,
								BeginPoint = begin.Id,
								EndPoint = end.Id
							});
						}
					}

					var folderName = "UniversalModuleTemplates";
					// Templates are stored under "ZalveVan" in the parent of the local app
					// data folder, not in that folder itself.
					var folderPath = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", folderName);

					// Characters not allowed in Windows file names are replaced with '#'. For
					// example, "Roof 6/3" is saved as "Roof 6#3.xml".
					var name = templateName.Name
							.Replace('"', '#')
							.Replace('\\', '#')
							.Replace('/', '#')
							.Replace(':', '#')
							.Replace('|', '#')
							.Replace('<', '#')
							.Replace('>', '#')
							.Replace('*', '#')
							.Replace('?', '#');

					// If the file exists and the user answers Yes, the template is written and the
					// method returns. Answering No falls through to the next loop pass and reopens
					// the dialog.
					if (File.Exists(Path.Combine(folderPath, name + ".xml")))
					{
						if (Pelvilor.Common.MessageBox.Show(name + " " + Pelvilor.Resources.Properties.Resources.UM_ExistFile, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
						{
							Pelvilor.Common.Helpers.ModuleSerializer.SerializeObject(Path.Combine(folderPath, name + ".xml"), templateData, typeof(UniversalModuleDataTemplate));
							return;
						}
					}
					else
					{
						Pelvilor.Common.Helpers.ModuleSerializer.SerializeObject(Path.Combine(folderPath, name + ".xml"), templateData, typeof(UniversalModuleDataTemplate));
						break;
					}
				}
				else
				{
					break;
				}
			}
		}

		/// <summary>
		/// Builds a point with X set to the first argument and Y set to the second, without
		/// averaging the two.
		/// </summary>
		static DataModel.Universal.Point CenterPoint(double position1, double position2)
		{
			return new DataModel.Universal.Point
			{
				X = position1,
				Y = position2
			};
		}

		/// <summary>
		/// Validation stays disabled while the model is replaced and is turned back on whether or
		/// not a template was chosen.
		/// </summary>
		void OnRunSelectTemplateCommand()
		{
			DisableErrorsValidation();

			// Systems not listed in the switch keep the roof template type.
			Type templateType = typeof(RoofTemplate);

			switch (UniversalDataSystem)
			{
				case UniversalDataSystem.Roof:
					{
						templateType = typeof(RoofTemplate);
						break;
					}
				case UniversalDataSystem.Wall:
					{
						templateType = typeof(WallTemplate);
						break;
					}
				case UniversalDataSystem.Floor:
					{
						templateType = typeof(MezzanineTemplate);
						break;
					}
			}

			// A null result means no template was chosen, and the model is left unchanged.
			var template = DialogService.ShowUniversalModuleTemplateDataDialog(CountryCode, templateType);

			if (template != null)
			{
				// Roof, Wall and Floor all reset both profile types to C. Any other system keeps
				// its current profile types.
				if (UniversalDataSystem == UniversalDataSystem.Roof ||
					 UniversalDataSystem == UniversalDataSystem.Wall)
				{
					ProfileType = ProfileType.C;
					ProfileTypeSecondary = ProfileType.C;
				}

				if (UniversalDataSystem == UniversalDataSystem.Floor)
				{
					ProfileType = ProfileType.C;
					ProfileTypeSecondary = ProfileType.C;
				}

				var info = new CLogEventInformation()
				{
					EventAction = "Select template",
					EventLabel = UniversalModuleType,
					TrimmerTemplate = template.Name,
					UniversalModuleSubType = UniversalDataSystem.ToString()
				};
				LogEventInformationC(info);

				// Point forces are replaced with an empty list along with the geometry.
				PointForces = new List<PointForce>();

				// The template is applied to a model taken from GetModel, then pushed back with
				// SetModel before the results are deleted and the scene is redrawn.
				var data = GetModel();
				UpdateUniversalData(data, template);
				SetModel(data);

				DeleteResultsRedrawScene();
			}
			EnableErrorsValidation();
		}

		/// <summary>
		/// Dropping the cached scene and raising the change for Scene2D makes the bindings read
		/// Scene2D again.
		/// </summary>
		void OnScene2DSettingsUpdated()
		{
			scene2D = null;
			RaisePropertiesChanged(nameof(Scene2D));
		}

		public static void UpdateUniversalData(UniversalData data, UniversalModuleBaseTemplate result)
		{
			data.Geometry.PositionsX.Clear();
			data.Geometry.PositionsY.Clear();
			data.Geometry.Members.Clear();

			// Supports are emptied, or created when null, so that template supports replace the
			// old ones.
			if (data.Supports != null)
				data.Supports.Clear();
			else data.Supports = new List<Support>();

			int idX = 0;
			int idY = 0;

			// A template without dimensions gets a width of 6 and a length of 3.
			if (result.Dimensions != null)
			{
				data.Geometry.Width = result.Dimensions.X;
				data.Geometry.Length = result.Dimensions.Y;
			}
			else
			{
				data.Geometry.Width = 6.000;
				data.Geometry.Length = 3.000;
			}

			// Positions 0 and 1 are seeded in both grids with ids 0 and 1, and template
			// coordinates equal to 0 or 1 reuse them. Template X values 0, 6 and 3 give positions
			// 0(id 0), 1(id 1), 6(id 2) and 3(id 3). After sorting they read 0, 1, 3, 6 with ids
			// 0, 1, 3, 2, so ids do not follow position order.
			data.Geometry.PositionsX.Add(new DataModel.Universal.Positions { Position = 0, Id = idX++ });
			data.Geometry.PositionsY.Add(new DataModel.Universal.Positions { Position = 0, Id = idY++ });
			data.Geometry.PositionsX.Add(new DataModel.Universal.Positions { Position = 1, Id = idX++ });
			data.Geometry.PositionsY.Add(new DataModel.Universal.Positions { Position = 1, Id = idY++ });

			foreach (var point in result.Points)
			{
				// Matching here uses exact Equals, while the member and zone lookups below use
				// IsEqual.
				if (data.Geometry.PositionsX.Find(c => c.Position.Equals(point.X)) == null)
				{
					data.Geometry.PositionsX.Add(new DataModel.Universal.Positions
					{
						Position = point.X,
						Id = idX++
					});
				}

				if (data.Geometry.PositionsY.Find(c => c.Position.Equals(point.Y)) == null)
				{
					data.Geometry.PositionsY.Add(new DataModel.Universal.Positions
					{
						Position = point.Y,
						Id = idY++
					});
				}
			}

			foreach (var point in result.Points)
			{
				// Only points with a non-empty Support string create a support. The support holds
				// references to the shared Positions objects found in the grids.
				if (!string.IsNullOrEmpty(point.Support))
				{
					data.Supports.Add(new DataModel.Universal.Support
					{
						X = data.Geometry.PositionsX.Find(c => c.Position.Equals(point.X)),
						Y = data.Geometry.PositionsY.Find(c => c.Position.Equals(point.Y)),
						SupportType = point.Support
					});
				}
			}

			// Sorting builds new lists of the same Positions objects, so supports made above still
			// point into the grids.
			data.Geometry.PositionsX = data.Geometry.PositionsX.OrderBy(c => c.Position).ToList();
			data.Geometry.PositionsY = data.Geometry.PositionsY.OrderBy(c => c.Position).ToList();

			foreach (var member in result.Members)
			{
				List<DataModel.Universal.ZoneData> loadWidthLeft = new List<ZoneData>();
				List<DataModel.Universal.ZoneData> loadWidthRight = new List<ZoneData>();

				// Each member end is resolved in two steps: first the template point by id, then
				// the grid position with that coordinate. Both deflection limits come from country
				// defaults, not from the template.
				var newMember = new MemberData
				{
					Id = member.Id,
					Name = member.Name,
					X1 = data.Geometry.PositionsX.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == member.BeginPoint).X)),
					Y1 = data.Geometry.PositionsY.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == member.BeginPoint).Y)),
					X2 = data.Geometry.PositionsX.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == member.EndPoint).X)),
					Y2 = data.Geometry.PositionsY.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == member.EndPoint).Y)),
					DoubleProfile = member.DoubleProfile,
					IsNormalForce = member.NormalForce,
					DeflectionLimit = OtherViewModel.DefaultDeflectionLimit(data.CountryCode, data.UniversalDataSystem),
					LevelOfCalculation = member.LevelOfCalculation,
					LoadWidthLeft = loadWidthLeft,
					LoadWidthRight = loadWidthRight,
					DeflectionLimit2 = Pelvilor.Purlins.ViewModels.Common.InitializeHelper.DefaultDeflectionLimit2(data.CountryCode),
					PurlinStability = member.Stability
				};

				// Distorsion is set only for this stability option; for every other option it
				// keeps its default.
				if (newMember.PurlinStability == DataModel.StabilityRestriction.SupportAndCompression)
					newMember.Distorsion = true;

				data.Geometry.Members.Add(newMember);

				// Horizontality is judged from the template points, and zone ends are looked up in
				// the X grid for horizontal members and in the Y grid otherwise, mirroring how
				// they were saved.
				if (MemberDataHelper.IsHorizontal(result.Points.Find(p => p.Id == member.BeginPoint), result.Points.Find(p => p.Id == member.EndPoint)))
				{
					foreach (var item in member.LoadWidthLeft)
					{
						DataModel.Universal.ZoneData zoneData = new DataModel.Universal.ZoneData()
						{
							Distance = item.Distance,
							BeginPoint = data.Geometry.PositionsX.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.BeginPoint).X)),
							EndPoint = data.Geometry.PositionsX.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.EndPoint).X)),
							RelatedMemberId = item.RelatedMemberId
						};
						newMember.LoadWidthLeft.Add(zoneData);
					}

					foreach (var item in member.LoadWidthRight)
					{
						DataModel.Universal.ZoneData zoneData = new DataModel.Universal.ZoneData()
						{
							Distance = item.Distance,
							BeginPoint = data.Geometry.PositionsX.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.BeginPoint).X)),
							EndPoint = data.Geometry.PositionsX.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.EndPoint).X)),
							RelatedMemberId = item.RelatedMemberId
						};
						newMember.LoadWidthRight.Add(zoneData);
					}
				}
				else
				{
					foreach (var item in member.LoadWidthLeft)
					{
						DataModel.Universal.ZoneData zoneData = new DataModel.Universal.ZoneData()
						{
							Distance = item.Distance,
							BeginPoint = data.Geometry.PositionsY.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.BeginPoint).Y)),
							EndPoint = data.Geometry.PositionsY.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.EndPoint).Y)),
							RelatedMemberId = item.RelatedMemberId
						};
						newMember.LoadWidthLeft.Add(zoneData);
					}

					foreach (var item in member.LoadWidthRight)
					{
						DataModel.Universal.ZoneData zoneData = new DataModel.Universal.ZoneData()
						{
							Distance = item.Distance,
							BeginPoint = data.Geometry.PositionsY.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.BeginPoint).Y)),
							EndPoint = data.Geometry.PositionsY.Find(c => c.Position.IsEqual(result.Points.Find(p => p.Id == item.EndPoint).Y)),
							RelatedMemberId = item.RelatedMemberId
						};
						newMember.LoadWidthRight.Add(zoneData);
					}
				}
			}

			// Load areas, connections and struts are rebuilt from the new geometry once every
			// member and support is in place.
			UniversalDataHelper.GenerateLoadAreas(data);
			UniversalDataHelper.GenerateConnections(data);
			InitializeStruts(data);
		}

		private string ValidateViewModel()
		{
			// Always reports no validation error.
			return string.Empty;
		}

		public override CombinationsAndLoadCases GetCombinationData()
		{
			return CombinationsAndLoadCases;
		}

		public override void CombinationSettings()
		{
			// Snow data is created with defaults only when missing. LT, LV and EE skip the
			// regional defaults, and DK turns on accidental snow load.
			if (Load.SnowData == null)
			{
				var regionProvider = new ClimaLoads.Services.SnowRegionProvider(CountryCode);

				Load.SnowData = new DataModel.Snow.SnowLoad();
				Load.CladdingType = WallCladdingType.LightweightWall;
				if (!(CountryCode == CountryCode.LT || CountryCode == CountryCode.LV || CountryCode == CountryCode.EE))
				{
					regionProvider.SetDefault(Load.SnowData);
				}

				if (CountryCode == CountryCode.DK)
				{
					Load.IsSnowLoadAc = true;
					Load.SnowData.IsSnowLoadAcc1 = true;
				}
			}

			var data = GetModel();

			var settings = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();

			var combinationStructure = CombinationStructure.Roof;
			// Wall leaves the deflection direction at the enum's default value; Roof and Floor use
			// Perpendicular.
			var deflectionDirection = default(DeflectionDirection);

			switch (data.UniversalDataSystem)
			{
				case UniversalDataSystem.Roof:
					combinationStructure = CombinationStructure.Roof;
					deflectionDirection = DeflectionDirection.Perpendicular;
					break;
				case UniversalDataSystem.Wall:
					combinationStructure = CombinationStructure.Wall;
					break;
				case UniversalDataSystem.Floor:
					combinationStructure = CombinationStructure.Floor;  
					deflectionDirection = DeflectionDirection.Perpendicular;
					break;
			}

			// The dictionary holds a single entry, for the current structure type.
			settings.Add(combinationStructure, CombinationsAndLoadCases);

			var combinationSettings = new LoadCaseSettings
			{
				Altitude = data.Load.SnowData.Altitude,
				OneRoofBuilding_SK = data.CombinationsAndLoadCases.OneRoofBuilding_SK,
				Psi1AndPsi2_SK = data.CombinationsAndLoadCases.Psi1AndPsi2_SK,
				DeflectionDirection = deflectionDirection,
				CombinationStructure = combinationStructure,
			};

			var loadCases = GetAvailableLoadCases(false, data);
			// The settings are passed by ref and copied back only when the dialog returns true. At
			// that point results are hidden and cleared, and the bound properties are refreshed.
			if (DialogService.ShowCombinationDialog(data.CountryCode, "UM_Trimmer", ref combinationSettings, loadCases, settings, combinationStructure))
			{
				data.CombinationsAndLoadCases.OneRoofBuilding_SK = combinationSettings.OneRoofBuilding_SK;
				data.CombinationsAndLoadCases.Psi1AndPsi2_SK = combinationSettings.Psi1AndPsi2_SK;
				ResultsVisibility = Visibility.Collapsed;
				results = null;
				data.Load.SnowData.Altitude = combinationSettings.Altitude;

				RaisePropertiesChanged(nameof(Results));

				RaisePropertyChanged(nameof(UserCombinationUsed));
			}
		}

		/// <summary>
		/// Returns the localized notice only when user combinations are in use. It returns an empty
		/// string when they are not, or when no combination data exists.
		/// </summary>
		public string UserCombinationUsed
		{
			get
			{
				if (CombinationsAndLoadCases == null)
				{
					return string.Empty;
				}

				if (CombinationsAndLoadCases.UserCombinations)
				{
					return Pelvilor.Resources.Properties.Resources.COMBI_UserCombinationUsed;
				}

				return string.Empty;
			}
		}
	}
}

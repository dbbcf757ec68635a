/*
 * Describes a library item for a rolled steel cross-section that is picked from a stored profile
 * and given a steel material, with optional mirror flags about Y and Z. Define declares the data
 * slots: object 0 holds the profile, parameters 4 and 5 hold the mirror flags, and object 1 holds
 * the material. Validate enables or disables the mirror flags for the chosen profile type.
 * GetCrossSection reads these slots to build a section. UpdateCrossSection writes an existing
 * section back into the same slots, so all four methods must agree on the slot numbers.
 */
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Sync;
using SyneLin.MprlModel;
using SyneLin.WsLib;
using SyneLin.WsResources;
using Singletons;
using System;
using System.Linq;
using System.Windows.Media.Imaging;

namespace SyneLin.WsLibCssService.Lib.Rolled
{
	public class SimpleRolled : CssItemBase, ICssItem
	{
		/// <summary>
		/// These values are the slot keys passed to ReadData, WriteData, ReadObject and AddGroup.
		/// The methods below use the same integers as literals, so the enum and those literals must
		/// stay in step.
		/// </summary>
		public enum Param
		{
			gGeom = 2,
			Shape = 0,
			gMater = 3,
			Mater = 1,
			MirrorZ = 4,
			MirrorY = 5
		}

		public static Guid ID = CssItem_GUID.SimpleRolled;

		LibItemDefine ICssItem.Define()
		{
			LibItemDefine libItemDefine = LibItemDefine.Create(this, Resources.SimpleRolled, "");
			// Groups 2 and 3 match gGeom and gMater. The shape object is restricted by its Type
			// and the material object to steel.
			libItemDefine.AddGroup(2, Resources.GeometryGroup, "");
			LibItemDefine libItemDefine2 = libItemDefine;
			int valueID = 0;
			string caption = Resources.Shape;
			string description = Resources.ShapeDescription;
			CssMprlData cssMprlData = new CssMprlData();
			cssMprlData.Type = ResourceIds.GetResourceName(82127);
			libItemDefine2.AddObject(valueID, caption, description, cssMprlData);
			libItemDefine.AddParameter(4, Resources.MirrorZ, Resources.MirrorZDescription);
			libItemDefine.AddParameter(5, Resources.MirrorY, Resources.MirrorYDescription);
			libItemDefine.AddGroup(3, Resources.MaterialGroup, "");
			LibItemDefine libItemDefine3 = libItemDefine;
			int valueID2 = 1;
			string caption2 = Resources.Material;
			string description2 = Resources.MaterialDescription;
			MaterialMprlData materialMprlData = new MaterialMprlData();
			materialMprlData.Type = MaterialType.Steel;
			libItemDefine3.AddObject(valueID2, caption2, description2, materialMprlData);
			return libItemDefine;
		}

		public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
		{
			base.UpdateCrossSection(data, iCrossSection, materialId);
			// Only the first component is used. Its geometry decides which mirror flags are
			// written back, and its material goes to slot 1.
			ICssComponent cssComponent = iCrossSection.Components.AsEnumerable().ElementAt(0);
			CssMprlData cssMprlData = data.ReadObject<CssMprlData>(0);
			UpdateMprlData(cssMprlData, iCrossSection);
			data.WriteObject(0, cssMprlData);
			CI.Geometry2D.IRegion2D iRegion2D = cssComponent.Geometry;
			CI.Geometry2D.Shapes.Steel.CssSteelAngle cssSteelAngle;
			// Angle geometry stores both flags, channel geometry only MirrorZ, and the Trec shape
			// only MirrorY. Any other geometry leaves the stored flags unchanged.
			if ((cssSteelAngle = (iRegion2D as CI.Geometry2D.Shapes.Steel.CssSteelAngle)) != null)
			{
				data.WriteData(5, cssSteelAngle.MirrorY);
				data.WriteData(4, cssSteelAngle.MirrorZ);
			}
			else
			{
				CI.Geometry2D.Shapes.Steel.CssSteelChannel cssSteelChannel = iRegion2D as CI.Geometry2D.Shapes.Steel.CssSteelChannel;
				if (cssSteelChannel != null)
				{
					data.WriteData(4, cssSteelChannel.MirrorZ);
				}
				else
				{
					CI.Geometry2D.CssSteelShapeTrec cssSteelShapeTrec = iRegion2D as CI.Geometry2D.CssSteelShapeTrec;
					if (cssSteelShapeTrec != null)
					{
						data.WriteData(5, cssSteelShapeTrec.MirrorY);
					}
				}
			}
			// A section without a name or library id takes its display name. Otherwise the library
			// name is kept, and a differing MprlName is stored as a StringParam under key -1.
			if (string.IsNullOrEmpty(iCrossSection.Name) || iCrossSection.LibraryId == Guid.Empty)
			{
				data.Name = iCrossSection.DisplayName;
			}
			else
			{
				string text = iCrossSection.MprlName;
				if (iCrossSection.Name != text)
				{
					StringParam value = new StringParam();
					value.Value = text;
					StringParam value2 = value;
					data.WriteObject(-1, value2);
				}
				data.Name = iCrossSection.Name;
			}
			WriteMaterial(1, data, materialId, cssComponent.Material);
		}

		public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
		{
			if (data == null)
			{
				ideaLogger.LogDebug(ResourceIds.GetResourceName(82134));
				return null;
			}
			try
			{
				IStorage materialStorage = StorageManager.Instance.Storage;
				CssMprlData cssMprlData = data.ReadObject<CssMprlData>(0);
				ideaLogger.LogDebug(string.Format(ResourceIds.GetResourceName(82227), cssMprlData.Name, cssMprlData.Id));
				// Slot 5 (MirrorY) goes into flag and slot 4 (MirrorZ) into flag2. Both are passed
				// to the storage lookup and later to the factory calls.
				bool flag = data.ReadData<bool>(5);
				bool flag2 = data.ReadData<bool>(4);
				ICrossSection iCrossSection = GetCrossSectionFromStorage(materialStorage, cssMprlData, flag, flag2);
				MaterialMprlData materialMprlData = data.ReadObject<MaterialMprlData>(1);
				ideaLogger.LogDebug(string.Format(ResourceIds.GetResourceName(82308), materialMprlData.Name, materialMprlData.Type, materialMprlData.Id));
				// The material is resolved in this order: conversion table by key, then storage,
				// then the default. flag3 is true only when the conversion table supplied it.
				IMaterial iMaterial = null;
				bool flag3 = false;
				if (convTable != null)
				{
					flag3 = convTable.TryGetMaterial(materialMprlData.Key, out iMaterial);
				}
				if (iMaterial == null)
				{
					iMaterial = GetMaterialFromStorage(materialStorage, data.ReadObject<MaterialMprlData>(1));
				}
				if (iMaterial == null)
				{
					iMaterial = GetDefaultMaterial();
				}
				// When storage has no matching section, one is built from the parameter array by
				// profile type. Each factory call takes the indices in its own order, for example
				// LH passes index 1 before index 0.
				if (iCrossSection == null)
				{
					if (cssMprlData.Parameters != null)
					{
						ideaLogger.LogDebug(string.Format(ResourceIds.GetResourceName(82373), cssMprlData.Description));
						CssType cssType = cssMprlData.CssType;
						switch (cssType)
						{
						case CssType.LH:
							iCrossSection = cssFactory.CreateLH(cssMprlData.Parameters[1], cssMprlData.Parameters[0], cssMprlData.Parameters[3], cssMprlData.Parameters[2], cssMprlData.Parameters[4], cssMprlData.Parameters[5], cssMprlData.Parameters[6], flag2, iMaterial);
							break;
						case CssType.UhW:
							iCrossSection = cssFactory.CreateUhW(cssMprlData.Parameters[1], cssMprlData.Parameters[0], cssMprlData.Parameters[3], cssMprlData.Parameters[2], cssMprlData.Parameters[4], cssMprlData.Parameters[5], cssMprlData.Parameters[6], cssMprlData.Parameters[7], cssMprlData.Parameters[8], flag, iMaterial);
							break;
						case CssType.Channel:
							iCrossSection = cssFactory.CreateChannel(cssMprlData.Parameters[0], cssMprlData.Parameters[1], iMaterial);
							break;
						case CssType.Angle:
							iCrossSection = cssFactory.CreateAngle(cssMprlData.Parameters[1], cssMprlData.Parameters[0], cssMprlData.Parameters[2], cssMprlData.Parameters[3], cssMprlData.Parameters[4], flag, flag2, iMaterial);
							break;
						case CssType.T:
							iCrossSection = cssFactory.CreateT(cssMprlData.Parameters[0], cssMprlData.Parameters[1], iMaterial);
							break;
						case CssType.HUEd:
							iCrossSection = cssFactory.CreateHUEd(cssMprlData.Parameters[1], cssMprlData.Parameters[0], cssMprlData.Parameters[2], cssMprlData.Parameters[3], cssMprlData.Parameters[4], cssMprlData.Parameters[5], cssMprlData.Parameters[6], iMaterial);
							break;
						default:
							if (cssType.HasFlag(CssType.Flat) || cssType.HasFlag(CssType.W))
							{
								iCrossSection = cssFactory.CreateRolledI(cssMprlData.Parameters[0], cssMprlData.Parameters[1], cssMprlData.Parameters[2], cssMprlData.Parameters[3], cssMprlData.Parameters[4], 0.0, iMaterial);
							}
							break;
						}
					}
					if (cssMprlData.AdditionalData != null)
					{
						ApplyAdditionalData(cssMprlData, iCrossSection);
					}
				}
				else
				{
					// A section taken from storage keeps its geometry and only gets the resolved
					// material. It is registered under id only when the material came from the
					// conversion table.
					iCrossSection.Components.AsEnumerable().ElementAt(0).Material = iMaterial;
					if (flag3)
					{
						cssFactory.Register(iCrossSection, id);
					}
				}
				FinishCrossSection(data, iCrossSection, iMaterial.Id);
				return iCrossSection;
			}
			catch (Exception ex)
			{
				// Any failure while reading or building is logged and returns null, the same
				// result as missing data.
				ideaLogger.LogError(ResourceIds.GetResourceName(82472), ex);
				return null;
			}
		}

		protected override CssAddData GetAddData(LibItemData data)
		{
			CssAddData cssAddData = new CssAddData();
			// Sections of this item are marked as not editable.
			cssAddData.CanEdit = false;
			return cssAddData;
		}

		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult validateResult = new ValidateResult();
			ValidateCommon(data, ref validateResult);
			CssMprlData cssMprlData = data.ReadObject<CssMprlData>(0);
			if (!string.IsNullOrEmpty(cssMprlData.Name))
			{
				data.Name = cssMprlData.Name;
			}
			CssType cssType = cssMprlData.CssType;
			// MirrorY (5) is disabled for Angle and UhW, and MirrorZ (4) for Angle and LH. For
			// example, a Channel keeps both flags enabled and an Angle has neither.
			validateResult.SetEnabled(5, cssType != CssType.Angle && cssType != CssType.UhW);
			validateResult.SetEnabled(4, cssType != CssType.Angle && cssType != CssType.LH);
			// IsValid is set after ValidateCommon, so the returned result is marked valid whatever
			// that call wrote.
			validateResult.IsValid = true;
			validateResult.Data = data;
			return validateResult;
		}

		/// <summary>
		/// No help picture is provided; callers receive null.
		/// </summary>
		public BitmapImage HelpPicture()
		{
			return null;
		}
	}
}

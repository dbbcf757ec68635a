/*
 * Defines a beam section library item that builds its reinforcement with a rectangular hollow
 * creator rotated by pi, and hands its definition, validation and help picture to shared helpers.
 */
namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
	using System;
	using System.Windows.Media.Imaging;
	using GALVENO.Services.Concrete.ReinforcedSection;
	using SyneLin.WsLib;
	using SyneLin.WsLibCssService.ReinforcedSection.Lib;
	using Singletons;
	internal class RectHollow2CutZDown : ReinfSectBeamItemBase
	{
		public static Guid ID = ReinfSectItem_GUID.RectHollow2CutZDown;

		public RectHollow2CutZDown()
		{
			ReinfCreatorSectRectHollow2Cut reinfCreatorSectRectHollow2Cut = new ReinfCreatorSectRectHollow2Cut();
			// The same angle of pi is applied to the creator and stored as the item's local
			// coordinate rotation.
			CreatorDefaults.ApplyRotation(reinfCreatorSectRectHollow2Cut, 3.1415926535897931);
			base.reinfCreator = reinfCreatorSectRectHollow2Cut;
			base.lcsRotation = 3.1415926535897931;
		}

		protected override void CreateMyDefine(LibItemDefine def)
		{
			SingletonHolder04911.Define2(this, def);
			SingletonHolder14315.SetParameters(def, Sentinel058.GetImage());
		}

		protected override bool MyValidate(LibItemData data, ValidateResult ret)
		{
			return SingletonHolder08515.Validate(this, data, ret);
		}

		public override BitmapImage HelpPicture()
		{
			// The help picture's address joins this item's path with resource name 24600 and is
			// loaded as an absolute URI.
			return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(24600)), UriKind.Absolute));
		}
	}
}

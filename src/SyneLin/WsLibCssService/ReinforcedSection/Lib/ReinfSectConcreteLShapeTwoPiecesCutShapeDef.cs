/*
 * Registers five concrete L-shaped beam section items with two-piece cut reinforcement as library
 * items, each built on ReinfSectBeamItemBase. Each class picks a reinforcement creator in its
 * constructor, fills the library definition in CreateMyDefine, and locates its own help picture.
 * The ZDown variants reuse the creator type of their counterpart, but rotate it and the local
 * coordinate system by Math.PI, a half turn. The classes hold no shared mutable state beyond what
 * they set on the base.
 */
namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
    using GALVENO.Services.Concrete.ReinforcedSection;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Media.Imaging;
    using SyneLin.WsLib;
    using Singletons;

    /// <summary>
    /// Unrotated counterpart to LShapeLeftUp2Cut's ZDown form; shares
    /// ReinfCreatorSectShapeLleftUp2Cut with classes that use it unrotated.
    /// </summary>
    internal class LShapeLeftUp2CutZDown : ReinfSectBeamItemBase
    {
        /// <summary>
        /// Identifier of this item, read from the ReinfSectItem_GUID member of the same name.
        /// </summary>
        public static Guid ID = ReinfSectItem_GUID.LShapeLeftUp2CutZDown;

        public LShapeLeftUp2CutZDown()
        {
            var creator = new ReinfCreatorSectShapeLleftUp2Cut();
            // The rotation is applied before the creator is handed to the base, so
            // base.reinfCreator only ever holds the rotated creator.
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            // Set to the same half turn as the creator, so the creator and lcsRotation stay at one
            // angle in every ZDown class.
            base.lcsRotation = Math.PI;
        }

        /// <summary>
        /// Define2 runs first on the definition, then SetParameters adds the default L-shape plan
        /// interval from DefaultParams; every class in this file uses this same pair of calls.
        /// </summary>
        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            SingletonHolder04911.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            // Builds an absolute URI by combining this item's path with a resource name, then
            // loads it as an image; only the resource id passed to GetResourceName differs between
            // classes.
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(21807)), UriKind.Absolute));
        }
    }

    internal class LShapeRightDown2Cut : ReinfSectBeamItemBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightDown2Cut;

        public LShapeRightDown2Cut()
        {
            // Same creator type as LShapeRightDown2CutZDown, left at its default orientation, so
            // lcsRotation keeps its base value.
            base.reinfCreator = new ReinfCreatorSectShapeL2Cut();
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            SingletonHolder04911.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(21888)), UriKind.Absolute));
        }
    }

    internal class LShapeRightDown2CutZDown : ReinfSectBeamItemBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightDown2CutZDown;

        public LShapeRightDown2CutZDown()
        {
            // A fresh creator per instance, so rotating it here cannot affect LShapeRightDown2Cut.
            var creator = new ReinfCreatorSectShapeL2Cut();
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            base.lcsRotation = Math.PI;
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            SingletonHolder04911.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(21959)), UriKind.Absolute));
        }
    }

    internal class LShapeRightUp2Cut : ReinfSectBeamItemBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightUp2Cut;

        public LShapeRightUp2Cut()
        {
            // ReinfCreatorSectShapeLup2Cut is the creator shared with LShapeRightUp2CutZDown.
            base.reinfCreator = new ReinfCreatorSectShapeLup2Cut();
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            SingletonHolder04911.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22038)), UriKind.Absolute));
        }
    }

    internal class LShapeRightUp2CutZDown : ReinfSectBeamItemBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightUp2CutZDown;

        public LShapeRightUp2CutZDown()
        {
            var creator = new ReinfCreatorSectShapeLup2Cut();
            // Same order as the other ZDown classes: rotate first, then assign.
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            base.lcsRotation = Math.PI;
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            SingletonHolder04911.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22113)), UriKind.Absolute));
        }
    }
}

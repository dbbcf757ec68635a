/*
 * Registers eight non-uniform variants of the L-shaped two-piece cut beam section as library items
 * on ReinfSectBeamItemNonUniformBase. Four non-uniform creator types are each used twice: once at
 * default orientation and once, in the ZDown class, rotated by Math.PI with lcsRotation set to the
 * same angle. CreateMyDefine goes through ItemDefiner.Define2 rather than SingletonHolder04911,
 * then applies the default L-shape plan interval. Every class overrides ShowDetailingReinfParam to
 * return true and resolves its help picture from its own item path plus a per-class resource name.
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
    /// Pairs with LShapeLeftDown2CutNonUniformZDown; both use
    /// ReinfCreatorNonUniformSectShapeLleft2Cut.
    /// </summary>
    internal class LShapeLeftDown2CutNonUniform : ReinfSectBeamItemNonUniformBase
    {
        /// <summary>
        /// Identifier taken from the ReinfSectItem_GUID member of the same name; each class reads a
        /// different member.
        /// </summary>
        public static Guid ID = ReinfSectItem_GUID.LShapeLeftDown2CutNonUniform;

        public LShapeLeftDown2CutNonUniform()
        {
            // No rotation is applied here, so the creator and the local coordinate system keep the
            // orientation the base and creator start with.
            base.reinfCreator = new ReinfCreatorNonUniformSectShapeLleft2Cut();
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            // The definer here is ItemDefiner, not SingletonHolder04911; SetParameters is called
            // afterwards on the same definition object.
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            // The resource id differs for every class, giving each variant its own help picture
            // under the same item path.
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22196)), UriKind.Absolute));
        }

        /// <summary>
        /// Returns true without inspecting any state, for every class in this file.
        /// </summary>
        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeLeftDown2CutNonUniformZDown : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeLeftDown2CutNonUniformZDown;

        public LShapeLeftDown2CutNonUniformZDown()
        {
            // Each instance creates its own creator, so the rotation below stays local to this
            // item.
            var creator = new ReinfCreatorNonUniformSectShapeLleft2Cut();
            // Rotation is applied before assignment, so base.reinfCreator never holds an unrotated
            // creator.
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            // Matches the creator's half turn; the two angles are set together in each ZDown
            // class.
            base.lcsRotation = Math.PI;
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22275)), UriKind.Absolute));
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeLeftUp2CutNonUniform : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeLeftUp2CutNonUniform;

        public LShapeLeftUp2CutNonUniform()
        {
            // Shares ReinfCreatorNonUniformSectShapeLleftUp2Cut with
            // LShapeLeftUp2CutNonUniformZDown, which rotates its copy.
            base.reinfCreator = new ReinfCreatorNonUniformSectShapeLleftUp2Cut();
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22362)), UriKind.Absolute));
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeLeftUp2CutNonUniformZDown : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeLeftUp2CutNonUniformZDown;

        public LShapeLeftUp2CutNonUniformZDown()
        {
            var creator = new ReinfCreatorNonUniformSectShapeLleftUp2Cut();
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            // Same half-turn value as the creator rotation above.
            base.lcsRotation = Math.PI;
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22445)), UriKind.Absolute));
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeRightDown2CutNonUniform : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightDown2CutNonUniform;

        public LShapeRightDown2CutNonUniform()
        {
            // ReinfCreatorNonUniformSectShapeL2Cut is also the creator of
            // LShapeRightDown2CutNonUniformZDown.
            base.reinfCreator = new ReinfCreatorNonUniformSectShapeL2Cut();
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22536)), UriKind.Absolute));
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeRightDown2CutNonUniformZDown : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightDown2CutNonUniformZDown;

        public LShapeRightDown2CutNonUniformZDown()
        {
            var creator = new ReinfCreatorNonUniformSectShapeL2Cut();
            // Rotation by Math.PI, then assignment, then lcsRotation, in the same order as the
            // other ZDown classes.
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            base.lcsRotation = Math.PI;
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22617)), UriKind.Absolute));
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeRightUp2CutNonUniform : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightUp2CutNonUniform;

        public LShapeRightUp2CutNonUniform()
        {
            // Default orientation; LShapeRightUp2CutNonUniformZDown applies the half turn to the
            // same creator type.
            base.reinfCreator = new ReinfCreatorNonUniformSectShapeLup2Cut();
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22706)), UriKind.Absolute));
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }

    internal class LShapeRightUp2CutNonUniformZDown : ReinfSectBeamItemNonUniformBase
    {
        public static Guid ID = ReinfSectItem_GUID.LShapeRightUp2CutNonUniformZDown;

        public LShapeRightUp2CutNonUniformZDown()
        {
            var creator = new ReinfCreatorNonUniformSectShapeLup2Cut();
            // Rotates this instance's own creator before it is stored on the base.
            CreatorDefaults.ApplyRotation(creator, Math.PI);
            base.reinfCreator = creator;
            // Kept equal to the creator rotation above.
            base.lcsRotation = Math.PI;
        }

        protected override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            ItemDefiner.Define2(this, def);
            SingletonHolder14315.SetParameters(def, DefaultParams.GetLshapePlanInterval());
        }

        public override BitmapImage HelpPicture()
        {
            // Item path and resource name are combined before UriKind.Absolute is applied, so the
            // combined path must form an absolute URI.
            return SentinelSlot119.LoadImage(ServiceHolder037.BuildUri(StaticHolder0693.CombinePath(ItemPathResolver.GetItemPath(this), ResourceIds.GetResourceName(22791)), UriKind.Absolute));
        }

        /// <summary>
        /// Unconditional true, as in the other seven classes.
        /// </summary>
        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }
}

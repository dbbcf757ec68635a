/*
 * Defines the uniform ZDown variant of the Z-shape section item: it uses a
 * ReinfCreatorSectShapeZ2Cut and the same region-edit switch, but sets the creator's default item
 * angle and the item's lcsRotation to Math.PI and shows its own help picture.
 */
using System;
using System.Windows.Media.Imaging;
using CI.GraphicModel;
using CI.GraphicModel.ExportedItems;
using GALVENO.Services;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.VarCalc;
using SyneLin.WsLib;
using SyneLin.WsResources;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
    class ZShape2CutZDown : ReinfSectBeamItemBase
    {
        public ZShape2CutZDown()
        {
            // This local shadows the inherited field of the same name, so the assignment below
            // needs the this. qualifier to store it.
            ReinfCreatorSectShapeZ2Cut reinfCreator = new ReinfCreatorSectShapeZ2Cut();
            reinfCreator.SetDefaultItemAngle(Math.PI);
            this.reinfCreator = reinfCreator;

            lcsRotation = Math.PI;
        }



        public static Guid ID = ReinfSectItem_GUID.ZShape2CutZDown;

        protected override void CreateMyDefine(LibItemDefine def)
        {
            base.CreateMyDefine(def);

            def.DefRegEditSwitch(Resources.ID_SHOW_REGION_UPPER_RIGH);
        }

        public override BitmapImage HelpPicture()
        {
            return SectionHelpPicture(HelpPictureManager.ZShapeVer2ZDown);
        }
    }
}

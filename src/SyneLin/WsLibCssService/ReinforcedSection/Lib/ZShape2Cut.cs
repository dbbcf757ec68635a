/*
 * Defines a library reinforced beam section item that pairs a ReinfCreatorSectShapeZ2Cut
 * reinforcement creator, set in the constructor, with the base item's definition plus one
 * region-edit switch and its own section help picture.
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
    class ZShape2Cut : ReinfSectBeamItemBase
    {
        public ZShape2Cut()
        {
            reinfCreator = new ReinfCreatorSectShapeZ2Cut();
        }



        public static Guid ID = ReinfSectItem_GUID.ZShape2Cut;

        protected override void CreateMyDefine(LibItemDefine def)
        {
            base.CreateMyDefine(def);

            // Called after the base definition, so the switch is added after everything the base
            // registers.
            def.DefRegEditSwitch(Resources.ID_SHOW_REGION_UPPER_RIGH);
        }

        public override BitmapImage HelpPicture()
        {
            return SectionHelpPicture(HelpPictureManager.ZShapeVer2);
        }
    }
}

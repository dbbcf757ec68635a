/*
 * Defines a non-uniform variant of the Z-shape section item, built on
 * ReinfSectBeamItemNonUniformBase. Its constructor sets both the non-uniform reinforcement
 * creator's default item angle and the item's lcsRotation to Math.PI. It adds the same region-edit
 * switch as the uniform items and turns on the detailing reinforcement parameters.
 */
using System;
using System.Windows.Media.Imaging;
using GALVENO.Services;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.VarCalc;
using SyneLin.WsLib;
using SyneLin.WsResources;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
    class ZShape2CutNonUniformZDown : ReinfSectBeamItemNonUniformBase
    {
        public ZShape2CutNonUniformZDown()
        {
            reinfCreator = new ReinfCreatorNonUniformSectShapeZ2Cut();

            ((ReinfCreatorNonUniformSectShapeZ2Cut)reinfCreator).SetDefaultItemAngle(Math.PI); 

            // Kept equal to the default item angle given to the creator just above.
            lcsRotation = Math.PI;
        }



        public static Guid ID = ReinfSectItem_GUID.ZShape2CutNonUniformZDown;

        protected override void CreateMyDefine(LibItemDefine def)
        {
            base.CreateMyDefine(def);

            def.DefRegEditSwitch(Resources.ID_SHOW_REGION_UPPER_RIGH);
        }

        public override BitmapImage HelpPicture()
        {
            return SectionHelpPicture(HelpPictureManager.ZShapeVer2NonUniform);
        }

        protected override bool ShowDetailingReinfParam()
        {
            return true;
        }
    }
}

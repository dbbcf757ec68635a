/*
 * Turns open-model cross-section parameters into ICrossSection objects built by a CssFactory, and
 * provides validity checks for materials and per-type registration tables. Most section converters
 * try GetAssignedTable first; when a table name is found, the section is created from that name
 * plus a few extra values. Otherwise the section is built from explicit dimensions read by
 * parameter id. Mirror flags come from GetMirrorY and GetMirrorZ, which treat a missing flag as
 * false. CreateCrossSectionByName looks up a named section in an Mprl storage instead. The
 * registration methods at the end fill three per-instance dictionaries keyed by Type.
 */
using CI.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using System;
using System.Collections.Generic;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        #region Cross-sections conversion

        #region AISC

        /// <summary>
        /// When a table is assigned, only the name and the D value are used; in every other case
        /// the section is built from seven dimensions, and none of D, H or B is read.
        /// </summary>
        private static ICrossSection ConvertBox2I(OpenModel openModel, CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            if (openObj1.GetAssignedTable(openModel, out string name))
            {
                var dValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_D);
                return myCssFactory.CreateRolled(material, name, dValue, Guid.Empty, openObj1.IsCurvedFlipped());
            }
            double aValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_A);
            double tfValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tf);
            double twValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tw);
            double wValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_W);
            double h1Value = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_H1);
            double bfValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Bf);
            double tfiValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_TfI);
            // The factory takes its doubles by position, so this call's argument order, not the
            // order of the reads above, decides which value fills which slot.
            return myCssFactory.CreateBox2I(tfValue, aValue, twValue, wValue, bfValue, h1Value, tfiValue, material, openObj1.IsCurvedFlipped());
        }

        /// <summary>
        /// Builds a box from explicit plate values only and never consults a table. It reads H and
        /// the Y mirror flag, which ConvertBoxFl does not.
        /// </summary>
        private static ICrossSection ConvertBoxWeb(CssFactory myCssFactory, CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            var tw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tw);
            var tfBot = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tfb);
            var tfTop = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tft);
            var tuBot = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Ctb);
            var tuTop = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Ctt);
            var h = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_H);
            var w = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_W);
            // A missing CSS_MirrorY parameter gives false here.
            bool mirrorY = GetMirrorY(openObj1);
            // The arguments are positional: tuTop comes from Ctt and tuBot from Ctb. Swapping any
            // pair of doubles would silently build a different section.
            return myCssFactory.CreateBOXW(material, tuTop, tuBot, tfBot, tw, tfTop, w, h, mirrorY, openObj1.IsCurvedFlipped());
        }

        /// <summary>
        /// Similar to ConvertBoxWeb, but it reads B in place of H, passes no mirror flag, and calls
        /// CreateBOXI rather than CreateBOXW.
        /// </summary>
        private static ICrossSection ConvertBoxFl(CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            double tuTop = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Ctt);
            double tfBot = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tfb);
            double tfTop = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tft);
            double b = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_B);
            double w = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_W);
            double tuBot = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Ctb);
            double tw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tw);
            return myCssFactory.CreateBOXI(material, tuTop, tuBot, tfBot, tw, tfTop, w, b, openObj1.IsCurvedFlipped());
        }

        /// <summary>
        /// This is the one converter here that mirrors in Z rather than Y. It also skips
        /// IsCurvedFlipped and applies the flip after the section is built.
        /// </summary>
        private static ICrossSection ConvertRolledUPar(CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            double aValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_A);
            double tfValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tf);
            double twValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tw);
            double wValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_W);
            double h1Value = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_H1);
            double xValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_X);
            double yValue = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Y);
            bool mirrorZ = GetMirrorZ(openObj1);
            ICrossSection styValue = myCssFactory.CreateRolledUPar(aValue, tfValue, twValue, wValue, h1Value, xValue, yValue, mirrorZ, material, -1);
            // This must run after creation because it works on the instance just returned. It uses
            // the UPar section type.
            CssFactory.SetFlip(styValue, CrossSectionType.Cfs_UPar);
            return styValue;
        }

        /// <summary>
        /// Handles only table-based sections. When no table is assigned it returns null, so callers
        /// must handle a null result.
        /// </summary>
        private static ICrossSection ConvertRolledTI(OpenModel openModel, CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            if (openObj1.GetAssignedTable(openModel, out string name))
            {
                var h1Value = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_H1);
                var mirrorY = GetMirrorY(openObj1);
                return myCssFactory.CreateRolledT(material, name, h1Value, mirrorY, openObj1.IsCurvedFlipped());
            }

            return null;
        }

        /// <summary>
        /// dValue falls back to 0 when D is absent. mirroredY and mirrorY both read CSS_MirrorY,
        /// but their fallbacks differ. For example, if CSS_MirrorY is true, both flags are true. If
        /// it is absent, mirroredY takes the value from GetDefaultLuFlag while mirrorY is false.
        /// </summary>
        private static ICrossSection ConvertRolledDoubleLu(OpenModel openModel, CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            double dValue = openObj1.GetCrossSectionParameter<double>(ObjId.Id.CSS_Value_D).IfNone(0d);
            // The chain first takes the stored flag, then the default from GetDefaultLuFlag, and
            // ends with false if neither yields a value.
            bool mirroredY = openObj1.GetCrossSectionParameter<bool>(ObjId.Id.CSS_MirrorY).Otherwise(() => GetDefaultLuFlag(openObj1)).IfNone(false);
            bool mirrorY = GetMirrorY(openObj1);
            if (openObj1.GetAssignedTable(openModel, out string name))
            {
                return myCssFactory.CreateDoubleLu(material, name, dValue, mirroredY, mirrorY, Guid.Empty, openObj1.IsCurvedFlipped());
            }
            else
            {
                // In the explicit branch, A, B and Tf supply the dimensions. The two literal zeros
                // are passed to CreateDLu as they stand.
                double aw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_A);
                double b = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_B);
                double tf = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tf);
                return myCssFactory.CreateDLu(material, b, aw, tf, 0, 0, dValue, mirroredY, mirrorY, openObj1.IsCurvedFlipped());
            }
        }

        /// <summary>
        /// Mirrors ConvertRolledDoubleLu step for step, using GetDefaultLtFlag for the mirroredY
        /// fallback and the Lt factory methods.
        /// </summary>
        private static ICrossSection ConvertRolledDoubleLt(OpenModel openModel, CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            double dValue = openObj1.GetCrossSectionParameter<double>(ObjId.Id.CSS_Value_D).IfNone(0d);
            bool mirroredY = openObj1.GetCrossSectionParameter<bool>(ObjId.Id.CSS_MirrorY).Otherwise(() => GetDefaultLtFlag(openObj1)).IfNone(false);
            bool mirrorY = GetMirrorY(openObj1);
            if (openObj1.GetAssignedTable(openModel, out string name))
            {
                return myCssFactory.CreateDoubleLt(material, name, dValue, mirroredY, mirrorY, Guid.Empty, openObj1.IsCurvedFlipped());
            }
            else
            {
                double aw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_A);
                double b = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_B);
                double tf = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tf);
                return myCssFactory.CreateDLt(material, b, aw, tf, 0, 0, dValue, mirroredY, mirrorY, openObj1.IsCurvedFlipped());
            }
        }

        /// <summary>
        /// Takes no mirror flags, unlike the Lu and Lt variants. The explicit branch reads A, B, C
        /// and Tw, and passes three literal zeros to CreateDUc.
        /// </summary>
        private static ICrossSection ConvertRolledDoubleUc(OpenModel openModel, CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            double dValue = openObj1.GetCrossSectionParameter<double>(ObjId.Id.CSS_Value_D).IfNone(0d);
            if (openObj1.GetAssignedTable(openModel, out string name))
            {
                return myCssFactory.CreateDoubleUc(material, name, dValue, Guid.Empty, openObj1.IsCurvedFlipped());
            }
            else
            {
                double aw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_A);
                double b = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_B);
                double c = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_C);
                double tw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tw);
                return myCssFactory.CreateDUc(material, b, aw, c, tw, 0, 0, 0, dValue, openObj1.IsCurvedFlipped());
            }
        }

        /// <summary>
        /// Same structure as ConvertRolledDoubleUc, using the Uo factory methods.
        /// </summary>
        private static ICrossSection ConvertRolledDoubleUo(OpenModel openModel, CssFactory myCssFactory, SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, CI.StructModel.Libraries.Material.IMaterial material)
        {
            double dValue = openObj1.GetCrossSectionParameter<double>(ObjId.Id.CSS_Value_D).IfNone(0d);
            if (openObj1.GetAssignedTable(openModel, out string name))
            {
                return myCssFactory.CreateDoubleUo(material, name, dValue, Guid.Empty, openObj1.IsCurvedFlipped());
            }
            else
            {
                double aw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_A);
                double b = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_B);
                double c = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_C);
                double tw = openObj1.GetCrossSectionParameter(ObjId.Id.CSS_Value_Tw);
                return myCssFactory.CreateDUo(material, b, aw, c, tw, 0, 0, 0, dValue, openObj1.IsCurvedFlipped());
            }
        }
        #endregion

        #region Generic

        /// <summary>
        /// Load cross section from Mprl
        /// </summary>
        private static ICrossSection CreateCrossSectionByName(SyneLin.MprlModel.IStorage mprl, CssFactory myCssFactory, CI.StructModel.Libraries.Material.IMaterial material, CrossSectionParameter crossSectionParameter, string cssName)
        {
            {
                // The filter limits the lookup to header-row table containers, and the header is
                // then found by cssName.
                SyneLin.MprlModel.IMprlFilter filter = new SyneLin.MprlModel.MprlFilter() { TableContainerType = SyneLin.MprlModel.TableContainerType.HEADERROW };
                SyneLin.MprlModel.IMprlElementHeader header = mprl.GetElementHeader(filter, cssName, null);

                // A missing header ends the lookup with null before any element is fetched.
                if (header == null)
                {
                    return null;
                }
                SyneLin.MprlModel.IMprlElement mprlElement = mprl.GetElement(header);
                if (mprlElement == null)
                {
                    return null;
                }

                // The mirror flags are read only after a matching element is found, and each
                // defaults to false when absent.
                bool mirrorY = GetMirrorY(crossSectionParameter);
                bool mirrorZ = GetMirrorZ(crossSectionParameter);

                // The factory and material go with the element, so the Mprl entry supplies the
                // shape while the section is still built by the same CssFactory as the other
                // converters.
                ICrossSection cs = mprlElement.CreateFromMprlElement(material, myCssFactory, mirrorY, mirrorZ);
                if (cs == null)
                {
                    return null;
                }
                return cs;
            }
        }
        #endregion

        #endregion

        #region From open model

        /// <summary>
        /// Its signature matches the other open-model converters, and it returns true for every
        /// input.
        /// </summary>
        private static bool ConvertCrossSectionParameter(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            return true;
        }

        /// <summary>
        /// Reads the optional CSS_MirrorY flag and treats an absent value as false. The converters
        /// above depend on this default.
        /// </summary>
        private static bool GetMirrorY(SyneLin.OpenModel.CrossSection.CrossSectionParameter css)
        {
            var mirrorYParam = css.GetCrossSectionParameter<bool>(ObjId.Id.CSS_MirrorY);
            return mirrorYParam.IfNone(false);
        }

        /// <summary>
        /// Same as GetMirrorY, but for CSS_MirrorZ.
        /// </summary>
        private static bool GetMirrorZ(SyneLin.OpenModel.CrossSection.CrossSectionParameter css)
        {
            var mirrorZParam = css.GetCrossSectionParameter<bool>(ObjId.Id.CSS_MirrorZ);
            return mirrorZParam.IfNone(false);
        }

        /// <summary>
        /// Returns true only when openObj is a MatSteel and IsValid reports true. A null object,
        /// any other type, or an invalid steel material gives false.
        /// </summary>
        private static bool ConvertSteelMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            var openSteelMat = openObj as SyneLin.OpenModel.Material.MatSteel;
            if (openSteelMat != null)
            {
                if (openSteelMat.IsValid())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same check as the steel version, but for MatConcrete.
        /// </summary>
        private static bool ConvertConcreteMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            var openSteelMat = openObj as SyneLin.OpenModel.Material.MatConcrete;
            if (openSteelMat != null)
            {
                if (openSteelMat.IsValid())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same check as the steel version, but for MatReinforcement.
        /// </summary>
        private static bool ConvertReinforcementMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            var openSteelMat = openObj as SyneLin.OpenModel.Material.MatReinforcement;
            if (openSteelMat != null)
            {
                if (openSteelMat.IsValid())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Holds one creator per Type. The field is readonly, but its contents change through
        /// AddUserCreator. These dictionaries belong to each instance, unlike the static converters
        /// above.
        /// </summary>
        private readonly IDictionary<Type, UserCreatorFunc> userCreators = new Dictionary<Type, UserCreatorFunc>();
        private readonly IDictionary<Type, UserConversionFunc> userConversions = new Dictionary<Type, UserConversionFunc>();
        /// <summary>
        /// Per-Type data-check delegates, filled by AddCheckData.
        /// </summary>
        private readonly IDictionary<Type, CheckDataFunc> checkData = new Dictionary<Type, CheckDataFunc>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException if obj is already registered, so each Type can
        /// be registered at most once per factory instance. The two methods below follow the same
        /// rule.
        /// </summary>
        protected void AddUserCreator(Type obj, UserCreatorFunc func)
        {
            userCreators.Add(obj, func);
        }
        protected void AddUserConversion(Type obj, UserConversionFunc func)
        {
            userConversions.Add(obj, func);
        }
        protected void AddCheckData(Type obj, CheckDataFunc func)
        {
            checkData.Add(obj, func);
        }
    }
}

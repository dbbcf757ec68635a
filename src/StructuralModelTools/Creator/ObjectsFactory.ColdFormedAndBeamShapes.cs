/*
 * Turns a keyed parameter object into an ICrossSection for thin-walled cold-formed profiles and
 * for a set of degenerate beam shapes. Each private static method reads its dimensions by fixed
 * key ids through CrossSectionParameters and ParameterKeys, reads any flags, takes the
 * description, and passes all of it with the supplied material to one CssFactory creation method,
 * returning the result unchanged. The methods share no state; each works only on the CssFactory
 * and parameter object it is given, and the two Z conversions also use a flag getter object
 * created per call.
 */
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.OpenModel.CrossSection;
using LanguageExt;
using Singletons;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Builds a Sigma profile. Eight dimensions are read by key and passed to CreateLSigma in
        /// that factory's own order, which is not the read order. H is read first but goes second,
        /// after B. D is read third but goes eighth, after alfa1. The pointed-ends flag is not a
        /// keyed lookup: StaticHolder1372.ReadMirrorFlag reads it from the whole parameter object.
        /// </summary>
        private static ICrossSection ConvertCFSigma(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            // In every cold-formed conversion in this file, key 46036 supplies H, key 46097
            // supplies B and key 18618 supplies the corner radius r.
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46036));
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46097));
            double D = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46313));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            // The three extra radii are read in the order r0, r2, r1 but are passed as r, r0, r1,
            // r2, so moving these lines does not change the call.
            double r0 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46365));
            double r2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46390));
            double r1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46415));
            double alfa1 =
                CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46436));
            bool isPointedEnds = StaticHolder1372.ReadMirrorFlag(openObj1);
            string description = openObj1.Description;
            
            // All dimension arguments are positional doubles. Swapping B and H, or two of the
            // radii, still compiles but builds a different shape, so check each position against
            // the CreateLSigma parameter list.
            var cf = myCssFactory.CreateLSigma(
                B,
                H,
                r,
                r0,
                r1,
                r2,
                alfa1,
                D,
                isPointedEnds,
                material,
                description);
            
            return cf;
        }
        
        /// <summary>
        /// Builds a regular polygon. D comes from key 46300, which is the key for thickness T in
        /// the L, Lgen, Omega, Zed and Z conversions, so a key's meaning depends on the shape being
        /// converted. n is read second but is passed after r0, as the last dimension.
        /// </summary>
        private static ICrossSection ConvertCFRegPolygon(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double D = CrossSectionParameters.GetDoubleParameterValue(openObj1,
                ParameterKeys.GetParameterKey(46300));
            // This is the only integer read in the file, so it uses GetIntParameterValue rather
            // than the double lookup.
            int n = CrossSectionParameters.GetIntParameterValue(openObj1, ParameterKeys.GetParameterKey(46447));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            double r0 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46365));
            string description = openObj1.Description;
            
            var cf  = myCssFactory.CreateRegularPolygon(
                D,
                r,
                r0,
                n,
                material,
                description);
            
            return cf;
        }
        
        /// <summary>
        /// Builds a general L profile. It reads the same keys as ConvertCFL, plus r1 from key
        /// 46460, which is passed between H and r. The two pointed-end flags come from different
        /// helpers. The left flag comes from SelfInstanceHolder065.ReadBool. The right flag comes
        /// from StaticHolder1372.ReadMirrorFlag, the same call that gives the Sigma conversion its
        /// pointed-ends flag.
        /// </summary>
        private static ICrossSection ConvertCFLgen(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46097));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46036));
            double r1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46460));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            double T = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46300));
            bool isPointedEndLeft = SelfInstanceHolder065.ReadBool(openObj1);
            bool isPointedEndRight = StaticHolder1372.ReadMirrorFlag(openObj1);
            string description = openObj1.Description;
            
            // The left flag is passed before the right one, and both come before material and
            // description.
            var cf = myCssFactory.CreateLGen(
                B,
                H,
                r1,
                r,
                T,
                isPointedEndLeft,
                isPointedEndRight,
                material,
                description);
            
            return cf;
        }
        
        /// <summary>
        /// Builds a plain L profile with the same keys and flag reads as ConvertCFLgen, minus r1.
        /// Keep the two in step when key ids or flag sources change.
        /// </summary>
        private static ICrossSection ConvertCFL(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46097));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46036));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            double T = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46300));
            bool isPointedEndLeft = SelfInstanceHolder065.ReadBool(openObj1);
            bool isPointedEndRight = StaticHolder1372.ReadMirrorFlag(openObj1);
            string description = openObj1.Description;
            
            var cf = myCssFactory.CreateL(
                B,
                H,
                r,
                T,
                isPointedEndLeft,
                isPointedEndRight,
                material,
                description);
            
            return cf;
        }
        
        /// <summary>
        /// Builds an Omega profile. D comes from key 46471, not from key 46313, which supplies D in
        /// the Sigma and Zed conversions. The call order is B, D, H, r, T, with material placed
        /// before the isPointedEnd flag. In every other cold-formed call here, the flags come
        /// before material.
        /// </summary>
        private static ICrossSection ConvertCFOmega(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46097));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46036));
            double D = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46471));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            double T = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46300));
            // Only one pointed-end flag exists for this shape, and it is read with the same helper
            // as the left flag of the L profiles.
            bool isPointedEnd = SelfInstanceHolder065.ReadBool(openObj1);
            string description = openObj1.Description;

            // The factory method name differs in case and suffix from the other Create calls, so
            // search for it exactly as written.
            var cf = myCssFactory.CreateOMEGATyp1(
                B,
                D,
                H,
                r,
                T,
                material,
                isPointedEnd,
                description);
            
            return cf;
        }
        
        /// <summary>
        /// Builds a Zed profile from B, H, r, T and D, with D from key 46313. The isSingular flag
        /// is resolved from an optional keyed value that has a fallback, and then a default.
        /// </summary>
        private static ICrossSection ConvertCFZed(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            // A new getter is created on each call and given this parameter object before its
            // GetFlag method group is handed to Otherwise. This way the getter already holds the
            // current object whenever GetFlag is used.
            var flagGetter = new CrossSectionFlagGetterOne();
            flagGetter.openObj1 = openObj1;
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46097));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46036));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            double T = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46300));
            double D = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46313));
            // The keyed bool lookup under key 46494 yields an Option<bool>.
            // OptionExtension.Otherwise combines it with flagGetter.GetFlag as the second source.
            Option<bool> isSingularOption = OptionExtension.Otherwise(
                CrossSectionParameters.GetBoolParameterValue(openObj1, ParameterKeys.GetParameterKey(46494)),
                flagGetter.GetFlag);
            // IfNone(false) turns a None result into false and lets a Some value through. Both
            // Some(false) and None therefore end up as false, and a missing flag cannot be told
            // apart from an explicit false afterwards.
            bool isSingular = isSingularOption.IfNone(false);
            string description = openObj1.Description;
            
            // D follows T here and comes before isSingular. This order differs from the Sigma
            // call, where D comes after alfa1.
            var cf = myCssFactory.CreateZED(
                B,
                H,
                r,
                T,
                D,
                isSingular,
                material,
                description);
            
            return cf;
        }
        
        /// <summary>
        /// Builds a Z profile like ConvertCFZed but without D. It uses CrossSectionFlagGetterTwo
        /// instead of CrossSectionFlagGetterOne, and tries the same key 46494 first. The
        /// description goes straight from the parameter object into the call.
        /// </summary>
        private static ICrossSection ConvertCFZ(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            var flagGetter = new CrossSectionFlagGetterTwo();
            // As in ConvertCFZed, the getter must hold openObj1 before GetFlag is passed on.
            flagGetter.openObj1 = openObj1;
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46097));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46036));
            double r = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(18618));
            double T = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46300));
            Option<bool> isSingularOption = OptionExtension.Otherwise(
                CrossSectionParameters.GetBoolParameterValue(openObj1, ParameterKeys.GetParameterKey(46494)),
                flagGetter.GetFlag);
            // A None result gives false here too, so the Z and Zed profiles share the same
            // default.
            bool isSingular = isSingularOption.IfNone(false);

            var cf = myCssFactory.CreateZ(
                B,
                H,
                r,
                T,
                isSingular,
                material,
                openObj1.Description);

            return cf;
        }

        /// <summary>
        /// Builds a degenerate L beam shape. The beam-shape conversions use a separate key set: H
        /// from 46507 and B from 7508, with no use of keys 18618 or 46036. Values are passed in the
        /// order they are read, and no flag is involved. The radii are named R2 to R5, and no R1 is
        /// read.
        /// </summary>
        private static ICrossSection ConvertBeamShapeLDegen(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46507));
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(7508));
            double R2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46512));
            double R3 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46517));
            double R4 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46524));
            double R5 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46531));

            var cf = myCssFactory.CreateBeamShapeLDegen(
                H,
                B,
                R2,
                R3,
                R4,
                R5,
                material,
                openObj1.Description);

            return cf;
		}

        /// <summary>
        /// Builds a degenerate I/Z beam shape from nine dimensions, passed in read order. H comes
        /// from key 46538, not from 46507, which LDegen and the Trev and Irev shapes use.
        /// </summary>
        private static ICrossSection ConvertBeamShapeIZDegen(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46538));
            double B1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46543));
            double B2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46550));
            double R1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46555));
            double R2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(7511));
            double R3 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46560));
            double R4 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46567));
            double R5 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46574));
            double R6 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(45937));

			var cf = myCssFactory.CreateBeamShapeIZDegen(
                H,
                B1,
                B2,
                R1,
                R2,
                R3,
                R4,
                R5,
                R6,
                material,
                openObj1.Description);

            return cf;
        }
        
        /// <summary>
        /// Builds a degenerate Z beam shape and shares key 46538 for H with
        /// ConvertBeamShapeIZDegen. Several keys feed differently named values in the two methods.
        /// 46550 is B1 here but B2 there, 46555 is B2 here but R1 there, and 7511 is D here but R2
        /// there. Each method's mapping therefore stands on its own, and lines copied between
        /// methods must be checked key by key.
        /// </summary>
        private static ICrossSection ConvertBeamShapeZDegen(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46538));
            double B1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46550));
            double B2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46555));
            double D = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(7511));
            double R1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46560));
            double R2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46581));
            double R3 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46567));
            double R4 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(45937));

            // D is the fourth argument, between the widths and the radii, and it matches the read
            // order.
            var cf = myCssFactory.CreateBeamShapeZDegen(
                H,
                B1,
                B2,
                D,
                R1,
                R2,
                R3,
                R4,
                material,
                openObj1.Description);

            return cf;
        }

        /// <summary>
        /// Builds the additional variant of the degenerate Trev shape. H (46507) and B (7508) use
        /// the same keys as LDegen, and BU (46588) and R5 (46602) share their keys with
        /// ConvertBeamShapeTrevDegen. Alfa1 comes from key 30268. All values go to the factory in
        /// read order.
        /// </summary>
        private static ICrossSection ConvertBeamShapeTrevDegenAdd(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46507));
            double BU = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46588));
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(7508));
            double BO = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46597));
            double Alfa1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(30268));
            double R5 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46602));

            var cf = myCssFactory.CreateBeamShapeTrevDegenAdd(
                H,
                BU,
                B,
                BO,
                Alfa1,
                R5,
                material,
                openObj1.Description);

            return cf;
        }

        /// <summary>
        /// Builds the degenerate Trev shape from seven dimensions in read order, with B1 and B2
        /// first. BO comes from key 46625 here but from 46597 in the additional variant, so the two
        /// Trev conversions differ in that key.
        /// </summary>
        private static ICrossSection ConvertBeamShapeTrevDegen(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double B1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46609));
            double B2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46616));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46507));
            double BO = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46625));
            double BU = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46588));
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(7508));
            double R5 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46602));

            var cf = myCssFactory.CreateBeamShapeTrevDegen(
                B1,
                B2,
                H,
                BO,
                BU,
                B,
                R5,
                material,
                openObj1.Description);

            return cf;
        }

        /// <summary>
        /// Builds the additional variant of the degenerate Irev shape from ten dimensions, passed
        /// in read order. Its keys overlap with other shapes under other names. B uses 46609, the
        /// B1 key of the Trev shape. B2 uses 46512, the R2 key of LDegen. Alfa2 uses 46555. R5
        /// comes from 46641, not from 46602, which the Trev shapes use for R5.
        /// </summary>
        private static ICrossSection ConvertBeamShapeIrevDegenAdd(CssFactory myCssFactory, CrossSectionParameter openObj1,
            IMaterial material)
        {
            double B = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46609));
            double H = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46507));
            double BO = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46625));
            double BU = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46588));
            double B2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46512));
            double Alfa1 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46632));
            double Alfa2 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46555));
            double R5 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(46641));
            double R6 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(7511));
            double R7 = CrossSectionParameters.GetDoubleParameterValue(openObj1, ParameterKeys.GetParameterKey(45937));

            // Two angle values, Alfa1 then Alfa2, sit between B2 and the radii in the call. Keep
            // this order if parameters are added.
            var cf = myCssFactory.CreateBeamShapeIrevDegenAdd(
                B,
                H,
                BO,
                BU,
                B2,
                Alfa1,
                Alfa2,
                R5,
                R6,
                R7,
                material,
                openObj1.Description);

            return cf;
        }
    }
}

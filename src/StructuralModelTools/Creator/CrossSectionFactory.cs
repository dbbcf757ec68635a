/*
 * Builds library cross-section objects from a CrossSectionParameter. Each public method covers one
 * shape family: it looks up a fixed set of numeric parameter keys through
 * ParameterKeys.GetParameterKey, reads each value as a double with GetValueOrDefaultDouble, and
 * calls the matching CssFactory builder with those values, the material and a rotation. The class
 * holds no state, so its methods can be called in any order. The caller supplies both the factory
 * instance and the material, and the material is passed through unchanged. The T-shaped families
 * share the same four base keys but differ in the order they forward them.
 */
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.OpenModel.CrossSection;
using Singletons;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// Every method follows one pattern: read the values, then forward them by position. The
    /// argument order in each call must match the target builder's parameter list exactly, because
    /// all values are plain doubles and a swap would still compile.
    /// </summary>
    public static class CrossSectionFactory
    {
        /// <summary>
        /// Reads key 46097 into the first dimension and 46036 into the second. If 46097 holds 0.3
        /// and 46036 holds 0.5, the rectangle builder is called with (0.3, 0.5). No validation
        /// happens here, so whatever GetValueOrDefaultDouble returns is forwarded as is.
        /// </summary>
        public static ICrossSection GetRectCSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            // The rotation is derived from the same parameter object, so one CrossSectionParameter
            // supplies both the sizes and the orientation.
            return myCssFactory.GetRectangleCS(dimension1, dimension2, material, KeyToCssRotation.Get(openObj1));
        }

        public static ICrossSection GetTrapezoidCSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(7508));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(30235));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46778));
            return myCssFactory.GetTrapezoidSymetricH(dimension1, dimension2, dimension3, material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Unlike the unsymmetric variant below, no reordering happens here: the six values reach
        /// GetIShape in the same order the keys are listed.
        /// </summary>
        public static ICrossSection GetShapeICSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(7508));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(30081));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(30086));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50879));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50884));
            var dimension6 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(30280));

            return myCssFactory.GetIShape(
                dimension1, dimension2,
                dimension3, dimension4, dimension5, dimension6,
                material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Reads eight keys but forwards them in a different order: the builder receives keys
        /// 46641, 46609, 7508, 46673, 46625, 46507, 46632, 46588. The dimensionN names reflect read
        /// order, not argument position, so keep the call list in step when adding or moving a key.
        /// </summary>
        public static ICrossSection GetShapeIBaseCSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46609));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46625));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46588));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46507));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(7508));
            var dimension6 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46632));
            var dimension7 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46673));
            var dimension8 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46641));
            return myCssFactory.GetIShapeUnsymetricH(
                dimension8,
                dimension1,
                dimension5,
                dimension7,
                dimension2,
                dimension4,
                dimension6,
                dimension3,
                material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Uses the same eight keys as GetShapeIBaseCSS plus 46716, yet passes all nine in read
        /// order. The haunch-chamfer builder therefore sees 46609 first, where the plain
        /// unsymmetric builder sees 46641 first, so the two orders are not interchangeable.
        /// </summary>
        public static ICrossSection GetBeamShapeIHaunchChamferCSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46609));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46625));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46588));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46507));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(7508));
            var dimension6 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46632));
            var dimension7 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46673));
            var dimension8 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46641));
            var dimension9 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46716));
            return myCssFactory.GetIShapeUnsymetricHaunchChamfer(
                dimension1,
                dimension2,
                dimension3,
                dimension4,
                dimension5,
                dimension6,
                dimension7,
                dimension8,
                dimension9,
                material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Reads 46036 then 46097 but passes them swapped, and also swaps the next pair, so
        /// GetTShape receives keys 46097, 46036, 50918, 50889. With values 0.2, 0.6, 0.02, 0.03
        /// read in that order, the call gets (0.6, 0.2, 0.03, 0.02).
        /// </summary>
        public static ICrossSection GetShapeTCSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));

            return myCssFactory.GetTShape(
                dimension2, dimension1,
                dimension4, dimension3,
                material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Uses the same four keys and swap pattern as GetShapeTCSS, with key 50937 appended as the
        /// fifth argument.
        /// </summary>
        public static ICrossSection GetShapeT1CSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50937));

            return myCssFactory.GetT1Shape(
                dimension2, dimension1,
                dimension4, dimension3,
                dimension5,
                material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Reads the same keys and forwards them in the same order as GetShapeTCSS; only the target
        /// builder differs.
        /// </summary>
        public static ICrossSection GetShapeTrevCSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            return myCssFactory.GetTrevonShape(dimension2, dimension1, dimension4, dimension3, material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Swaps only the first pair: the builder gets keys 46097, 46036, 50889, 50918, 50968,
        /// 51001. The third and fourth values therefore keep read order, unlike in the plain T
        /// shapes.
        /// </summary>
        public static ICrossSection GetTchamfer1CSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50968));
            var dimension6 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(51001));
            return myCssFactory.GetTchamfer1(dimension2, dimension1, dimension3, dimension4, dimension5, dimension6, material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// The variable numbering does not follow read order (dimension5 is read last, from 51001).
        /// The call still forwards keys as 46097, 46036, 50889, 50918, 50968, 51024, 51001, so
        /// check against the key, not the variable name, when editing.
        /// </summary>
        public static ICrossSection GetTchamfer2CSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            var dimension6 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50968));
            var dimension7 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(51024));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(51001));
            return myCssFactory.GetTchamfer2(dimension2, dimension1, dimension3, dimension4, dimension6, dimension7, dimension5, material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Follows the GetShapeTCSS swap of both pairs and adds key 51047 as the fifth argument,
        /// the same extra key GetShapeTrev2CSS uses.
        /// </summary>
        public static ICrossSection GetShapeT2CSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(51047));
            return myCssFactory.GetT2Shape(dimension2, dimension1, dimension4, dimension3, dimension5, material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Shares key 50937 with GetShapeT1CSS but, unlike it, leaves the 50889 and 50918 values in
        /// read order and swaps only the first pair.
        /// </summary>
        public static ICrossSection GetShapeTrev1CSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50937));
            return myCssFactory.GetTrevon1Shape(dimension2, dimension1, dimension3, dimension4, dimension5, material, KeyToCssRotation.Get(openObj1));
        }

        /// <summary>
        /// Mirrors GetShapeTrev1CSS with key 51047 in place of 50937: the first pair is swapped and
        /// the remaining three values are forwarded in read order.
        /// </summary>
        public static ICrossSection GetShapeTrev2CSS(IMaterial material, CrossSectionParameter openObj1, CssFactory myCssFactory)
        {
            var dimension1 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46036));
            var dimension2 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(46097));
            var dimension3 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50889));
            var dimension4 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(50918));
            var dimension5 = openObj1.GetValueOrDefaultDouble(ParameterKeys.GetParameterKey(51047));
            return myCssFactory.GetTrevon2Shape(dimension2, dimension1, dimension3, dimension4, dimension5, material, KeyToCssRotation.Get(openObj1));
        }
    }
}

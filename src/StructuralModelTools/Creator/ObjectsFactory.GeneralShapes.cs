using System;
using CI.StructModel;
using CI.StructModel.Libraries.Material;
using LanguageExt;
using ICrossSection = CI.StructModel.Libraries.CrossSection.ICrossSection;
using CrossSection = CI.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// The class for create a memberobject
    /// </summary>
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Convert rolled I cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertRolled2I(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            // Every dimension is read before the call, so a lookup failure in
            // GetDoubleFromProfilePar happens before any cross-section is created.
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.H);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B);
            double t1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T1);
            double t2 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T2);
            double r = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T3);
            double p1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.P1);
            double p2 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.P2);
            double p3 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.P3);

            // The factory order differs from the read order. Width goes before height, and the T3
            // value (r) is passed between P1 and P2. Keep this order when adding parameters.
            return myCssFactory.GetHotRolled77IBeamCrossSection(material, b, h, t1, t2, p1, r, p2, p3, GetName(openObj1));
        }//end ConvertRolled2I

        /// <summary>
        /// Convert rolled RHS cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertRHSg(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double H = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_H);
            double B = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.W);
            double tw = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_TW);
            double tf = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_TF);
            double rout = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_ROUTEX);
            double rin = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_RINEX);
            // Height, width, then web and flange thickness, then the outer and inner radii. All
            // values are passed in read order.
            return myCssFactory.GetHotRolledRHCrossSection(H, B, tw, tf, rout, rin, material, GetName(openObj1));
        }//end ConvertRHSg

        /// <summary>
        /// Convert rolled S cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertSg(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double H = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.W);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B1);
            double Hw = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.HW);
            double tg = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TF);
            double r = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_ROUTEX);
            double r1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_RINEX);
            // All six values are passed in read order, followed by the material and name.
            return myCssFactory.GetHotRolledSCrossSection(H, b, Hw, tg, r, r1, material, GetName(openObj1));
        }//end ConvertSg

        /// <summary>
        /// Convert rolled CHS cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertCHSg(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double d = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.O);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T);
            // Only two dimensions are read, the O value and the T value, and they are passed in
            // that order.
            return myCssFactory.GetHotRolledCHCrossSection(d, t, material, GetName(openObj1));
        }//end ConvertCHSg

        /// <summary>
        /// Convert rolled U cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertUg(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double H = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.W);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B1);
            double tf = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TF);
            double tw = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_ROUTEX);
            double r = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.PHC_RINEX);
            // The factory takes width before height, the reverse of the read order. The PHC_ROUTEX
            // and PHC_RINEX values are passed in the tw and r positions.
            return myCssFactory.GetHotRolledUCrossSection(b, H, tf, tw, r, material, GetName(openObj1));
        }//end ConvertUg

        /// <summary>
        /// Convert rolled L cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertLg(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B2);
            double H = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.W);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T4);
            double r = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.R);
            // Height goes first here, although the B2 width is read before it.
            return myCssFactory.GetHotRolledLCrossSection(H, b, t, r, material, GetName(openObj1));
        }//end ConvertLg

        /// <summary>
        /// Convert O cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertO(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double d = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.D);
            // A rod needs only the single D value.
            return myCssFactory.GetRodCrossSection(d, material, GetName(openObj1));
        }//end ConvertO

        /// <summary>
        /// Convert Twh cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertTwh(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.H);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B);
            double twTop = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T2);
            double tw = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TW2);
            double twBot = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TB);
            // r is half the difference between the TW2 and TB values. For example, tw = 0.02 and
            // twBot = 0.01 give r = 0.005. If TB exceeds TW2, r comes out negative and is passed
            // on unchanged.
            double r = (tw - twBot) / 2.0;

            // Argument order is h, b, twBot, twTop, r, so the TB value goes before the T2 value
            // even though it is read later.
            return myCssFactory.GetTaperedICrossSection(h, b, twBot, twTop, r, material, GetName(openObj1));
        }//end ConvertTwh

        /// <summary>
        /// Convert Tw cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertTw(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TC_H);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TC_D);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T1);
            double s = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T2);
            // The flag from GetExistsFromProfilePar is passed as the factory's equal argument.
            bool equal = GetExistsFromProfilePar(openObj1);

            // The factory takes h, s, b, t in that order, so the T2 value (s) comes before the
            // TC_D value (b).
            return myCssFactory.GetTaperedTCrossSection(material, h, s, b, t, equal, GetName(openObj1));
        }//end ConvertTw

        /// <summary>
        /// Convert CHS cross section from its parameters.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="css">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertCHSPar(CrossSection.CssFactory myCssFactory, CrossSectionParameter css, IMaterial material)
        {
            // An explicit TW value takes precedence, and GetThicknessCSPar is only consulted when
            // TW is absent. Either way th may still be None, which the check below turns into an
            // exception.
            Option<double> th = (css.GetValueOfPar(CrossSectionParameterName.TW) != null)
                ? (double)css.GetValueOfPar(CrossSectionParameterName.TW)
                : GetThicknessCSPar(css);

            // D is halved because the tube factory takes a radius. For example, D = 0.2 gives rad
            // = 0.1. GetNominalRadius is only the fallback when D is absent.
            Option<double> rad = (css.GetValueOfPar(CrossSectionParameterName.D) != null)
                ? ((double)css.GetValueOfPar(CrossSectionParameterName.D)) / 2.0
                : GetNominalRadius(css);

            // Thickness is checked before radius, so a profile missing both is reported as missing
            // TW. The log entry is written before the throw so the profile name and parameter set
            // type are recorded even if the caller catches the FormatException.
            if (th.IsNone)
            {
                ideaLogger.Debug(new LogMsg("provide missing parameter({0}) - {1}", css.Name, css.CrossSectionParameterSetType.ToString()));
                throw new FormatException("No TW initialized for TubeSteelCrossSection");
            }
            if (rad.IsNone)
            {
                ideaLogger.Debug(new LogMsg("provide missing parameter({0}) - {1}", css.Name, css.CrossSectionParameterSetType.ToString()));
                throw new FormatException("No Nominal Radius intialized for TubeSteelCrossSection");
            }

            // The IfNone(0.0) defaults are never used, because both None cases threw above. The
            // tube factory takes radius first and thickness second.
            return myCssFactory.GetTubeSteelCrossSection(rad.IfNone(0.0), th.IfNone(0.0), material, GetName(css));
        }//end ConvertCHSPar

        /// <summary>
        /// Convert Iwn cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertIwn(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.HSS_H);
            double b1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.HSS_B);
            double twTop = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TC_D);
            double twBot = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T1);
            double b2 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.HSS_A);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.HSS_TH);

            // The HSS_A width (b2) is passed before the HSS_B width (b1). The thicknesses follow
            // as the HSS_TH value first, then the TC_D and T1 values.
            return myCssFactory.GetWeldedIBeamCrossSection(material, h, b2, b1, t, twTop, twBot, GetName(openObj1));
        }//end ConvertIwn

        /// <summary>
        /// Convert Iw cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertIw(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TC_H);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TC_D);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T1);
            double s = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T2);

            // Order is h, s, b, t, so the T2 value is passed before the TC_D width and the T1
            // value.
            return myCssFactory.GetWeldedIBeamCrossSection(material, h, s, b, t, GetName(openObj1));
        }//end ConvertIw

        /// <summary>
        /// Convert box 4L cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openModel">The OpenModel</param>
        /// <param name="openObj1">The cross-section from OpenModel parameter</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertBox4L(OpenModel openModel, CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            // When the name cannot be resolved from the profile and model, this returns null
            // instead of throwing. Callers must handle a null cross-section.
            if (GetNameFromProfilePar(openObj1, openModel, out string erg))
            {
                // The resolved name is passed together with Guid.Empty as the identifier.
                return myCssFactory.GetThinWallBoxCrossSection(material, erg, Guid.Empty, GetName(openObj1));
            }
            else return null;
        }//end ConvertBox4L

        /// <summary>
        /// Convert rolled 2L cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertBox2L(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B);
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.P_P_Dv);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TA);
            double t1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.P1);
            double r = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.TR);

            // The P_P_Dv value is used as the height, and the values are passed in read order.
            return myCssFactory.GetThinBox2LCrossSection(material, b, h, t, t1, r, GetName(openObj1));
        }//end ConvertBox2L

        /// <summary>
        /// Convert rolled 2U cross section.
        /// </summary>
        /// <param name="myCssFactory">The cross-section factory</param>
        /// <param name="openObj1">The cross-section from OpenModel</param>
        /// <param name="material">The material</param>
        private static ICrossSection ConvertBox2U(CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
        {
            double h = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.H);
            double b = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.B);
            double t1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T1);
            double t = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T2);
            double a = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.T3);
            double r = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.P1);
            double r1 = GetDoubleFromProfilePar(openObj1, CrossSectionParameterName.R1);

            // The T3 value (a) is read before the radii but passed last. The width also goes
            // before the height.
            return myCssFactory.GetHotRolledUHTCrossSection(b, h, t1, t, r, r1, a, material, GetName(openObj1));
        }//end ConvertBox2U
    }//end class ObjectsFactory
}//end namespace

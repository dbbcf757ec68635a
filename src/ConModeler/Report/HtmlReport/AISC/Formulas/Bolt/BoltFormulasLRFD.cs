/*
 * Builds the LRFD HTML formula blocks for the bolt tension, shear, bearing and combined
 * tension–shear checks. Each method picks the relation sign from a unity value and writes a header
 * with a code reference key. It then writes the resistance-versus-force equation, followed by
 * explanations of the symbols. Fire design adds the k_b,θ factor to both the equation and the
 * explanations. Shear adds the filler reduction factor r when it is below 1. The interaction check
 * either derives the modified F'nt or, when the interaction value is zero, prints only a status
 * message.
 */
using System;
using CI;
using CI.Units;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Bolt
{
    public class BoltFormulasLRFD : IBoltFormulasGeneratorAISC
    {
        public BoltFormulasLRFD()
        {
        }

        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Unity 1.0 or less renders "≥" (the resistance covers the tension); above 1 renders
            // "<".
            string unityStr = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock block = new FormulasBlock();
            block.NewHeader(Explanations.TensionCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltTensionLRFD"));

            // Fire design appends k_b,θ to the formula text; the displayed resistance value is the
            // same field in both branches.
            if (ctx.FireDesign)
            {
                block.NewEquation("\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b \\cdot k_{b,\\theta}=", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr,
                    unityStr, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
            }
            else
            {
                block.NewEquation("\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr,
                    unityStr, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
            }

            block.NewPlainHtml(Explanations.Where);

            block.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, Explanations.Fnt_AISC);
            block.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
            // Tension reuses PhiBoltTensionShear, the same φ field the shear block shows.
            block.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear, ConverterType.NoUnit), null, Explanations.PhiTS);
            if (ctx.FireDesign)
            {
                block.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.NoUnit), null, CheckResultDetails.kbTheta);
            }

            block.GetExplanations();
            block.NewBlankLine(1);

            return block.GetFormulasBlock();
        }

        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            string unityStr = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock block = new FormulasBlock();
            block.NewHeader(Explanations.ShearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltShearLRFD"));

            // A reduction factor below 1 means filler plates reduce the shear resistance, so r is
            // shown and explained. At 1 or more, the else branch drops r entirely.
            if (ctx.ShearReductionFactor < 1)
            {
                if (ctx.FireDesign)
                {
                    block.NewEquation("\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot r \\cdot k_{b,\\theta}=", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr,
                    unityStr, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
                }
                else
                {
                    block.NewEquation("\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot r =", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr,
                        unityStr, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
                }

                block.NewPlainHtml(Explanations.Where);

                block.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.Stress), S.StressUnitStr, Explanations.Fnv);
                block.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
                block.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear, ConverterType.NoUnit), null, Explanations.PhiTS);
                if (ctx.FireDesign)
                {
                    block.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.NoUnit), null, CheckResultDetails.kbTheta);
                }

                string gosBlock;

                EUnitSystem unitSystem;
                // The unit system comes from a shared settings string. If the string does not
                // parse, the enum's default value is used, which then decides the branch below.
                if (!Enum.TryParse<EUnitSystem>(SyneLin.WsBase.Properties.SharedAppSettings.Default.DefaultUnitSystem, out unitSystem))
                    unitSystem = default(EUnitSystem);

                // Only the displayed r formula changes with the unit system; the value shown for r
                // is read from the result. Example with the SI text and t_f = 16: 1 − 0.0154·(16 −
                // 6) = 0.846, so r = max(0.85, 0.846) = 0.85.
                if (unitSystem == EUnitSystem.SI)
                    gosBlock = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.0154 \\cdot (t_f - 6) )");
                else if (unitSystem == EUnitSystem.NonSI)
                    gosBlock = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.4 \\cdot (t_f - 0.25) )");
                else
                    gosBlock = FormulasBlock.GetNewFormula("r = NO UNIT");

                // The filler pack thickness t_f is the only input of the r formula, so it is
                // explained beneath it.
                string gosTh = FormulasBlock.GetNewExplanation("t_{f}=", S.ToStr(ctx.FillerPlatesPackTh, ConverterType.Length), S.LengthUnitStr, Explanations.FillersThickness);

                // Nests the HTML as title, then the r formula, then an inner list holding the t_f
                // explanation.
                string gosExpTitle = Explanations.FillersReductionFactor + FormulasBlock.UlWrapper(gosBlock + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(gosTh)));


                // r is explained with the nested HTML title built above instead of a plain
                // explanation text.
                block.AddNewExplanation("r =", S.ToStr(ctx.ShearReductionFactor, ConverterType.NoUnit), null, gosExpTitle, true);

                block.GetExplanations();
                block.NewBlankLine(1);
            }
            else
            {
                if (ctx.FireDesign)
                {
                    block.NewEquation("\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot k_{b,\\theta}=", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr,
                        unityStr, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
                }
                else
                {
                    block.NewEquation("\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b =", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr,
                        unityStr, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
                }

                block.NewPlainHtml(Explanations.Where);

                block.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.Stress), S.StressUnitStr, Explanations.Fnv);
                block.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
                block.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear, ConverterType.NoUnit), null, Explanations.PhiTS);
                if (ctx.FireDesign)
                {
                    block.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.NoUnit), null, CheckResultDetails.kbTheta);
                }

                block.GetExplanations();
                block.NewBlankLine(1);
            }

            // Both branches write into the same block, so one return serves them.
            return block.GetFormulasBlock();

        }

        public string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            string unityStr = ctx.UnityCheckBearing <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock block = new FormulasBlock();
            block.NewHeader(Explanations.BearCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltBearLRFD"));

            if (ctx.FireDesign)
            {
                // The coefficients are embedded as numbers in the symbolic text, and no values are
                // shown on this line. With TearOutCoeff 1.2 and BearingCoeff 2.4, it reads R_n =
                // 1.2·l_c·t·F_u ≤ 2.4·d·t·F_u.
                block.NewEquation("R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.NoUnit) + " \\cdot l_c \\cdot t \\cdot F_u \\cdot k_{b,\\theta}", null, null,
                    FormulasBlock.GetHTMLRel("<="), S.ToStr(ctx.BearingCoeff, ConverterType.NoUnit) + " \\cdot d \\cdot t \\cdot F_u \\cdot k_{b,\\theta}", null, null);

            }
            else
            {
                block.NewEquation("R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.NoUnit) + " \\cdot l_c \\cdot t \\cdot F_u ", null, null,
                    FormulasBlock.GetHTMLRel("<="), S.ToStr(ctx.BearingCoeff, ConverterType.NoUnit) + " \\cdot d \\cdot t \\cdot F_u ", null, null);
            }

            // A second equation then compares the factored bearing resistance with the bearing
            // force, using the unity sign.
            block.NewEquation("\\phi R_n = ", S.ToStr(ctx.BoltBearingResistance, ConverterType.Force), S.ForceUnitStr,
                unityStr, "V =", S.ToStr(ctx.BearingForce, ConverterType.Force), S.ForceUnitStr);

            block.NewPlainHtml(Explanations.Where);

            block.AddNewExplanation("l_c =", S.ToStr(ctx.BearingCriticalDist, ConverterType.Length), S.LengthUnitStr, Explanations.TearoutDistAISC);
            block.AddNewExplanation("t =", S.ToStr(ctx.BearingPlateThickness, ConverterType.Length), S.LengthUnitStr, Explanations.TearoutPlateThickness);
            block.AddNewExplanation("d =", S.ToStr(ctx.ConnectorDiameter, ConverterType.Length), S.LengthUnitStr, Explanations.dBolt);
            block.AddNewExplanation("F_u =", S.ToStr(ctx.BearingPlateFu, ConverterType.Stress), S.StressUnitStr, Explanations.Fup_AM);
            // Bearing uses its own φ (PhiBearing), not the tension/shear one.
            block.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBearing, ConverterType.NoUnit), null, Explanations.PhiBearingHoles);
            if (ctx.FireDesign)
            {
                block.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.NoUnit), null, CheckResultDetails.kbTheta);
            }

            block.GetExplanations();
            block.NewBlankLine(1);

            return block.GetFormulasBlock();
        }

        public string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            FormulasBlock block = new FormulasBlock();

            // A nonzero interaction value produces the full F'nt derivation; zero falls through to
            // the status message branch.
            if (!ctx.InteractionTensionShear.IsZero())
            {
                // The interaction value itself acts as the unity: 0.9 shows "≥", 1.1 shows "<".
                string unityStr = ctx.InteractionTensionShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

                block.NewHeader(Explanations.InterCheck, AiscSubcodeFormulasFactory.GetCodeRefString("BoltInterTensShearLRFD"));

                if (ctx.FireDesign)
                {
                    block.NewEquation("\\phi R_n = \\phi \\cdot F'_{nt} \\cdot A_b \\cdot k_{b,\\theta}=", S.ToStr(ctx.ResidualTensileResistance, ConverterType.Force), S.ForceUnitStr,
                    unityStr, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
                }
                else
                {
                    block.NewEquation("\\phi R_n = \\phi \\cdot F'_{nt} \\cdot A_b =", S.ToStr(ctx.ResidualTensileResistance, ConverterType.Force), S.ForceUnitStr,
                    unityStr, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
                }

                block.NewPlainHtml(Explanations.Where);

                // The lower-cased "where" caption introduces the sub-explanations that follow the
                // F'nt formula.
                var formulaBlock = FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} - \\frac{f_{rv} \\cdot F_{nt}}{\\phi \\cdot F_{nv}} \\le F_{nt}", Explanations.Where.ToLower());

                string gosFntFormBlock;
                // A table value is listed as is. Otherwise F_nt is shown as derived from the
                // bolt's ultimate strength, 0.75·F_ub.
                if (ctx.IsFntTableValue)
                {
                    gosFntFormBlock = FormulasBlock.GetNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, Explanations.Fnt_AISC);
                }
                else
                {
                    gosFntFormBlock = FormulasBlock.GetNewExplanation("F_{nt} = " + S.ToStr(0.75, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, Explanations.FntCustom);
                }

                string gosFnvFormBlock;
                if (ctx.IsFnvTableValue)
                {
                    gosFnvFormBlock = FormulasBlock.GetNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.Stress), S.StressUnitStr, Explanations.Fnv);
                }
                else
                {
                    // The coefficient text in front of F_ub depends on whether threads lie in the
                    // shear plane.
                    if (ctx.ShearPlaneThread)
                    {
                        gosFnvFormBlock = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.450, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnv, ConverterType.Stress), S.StressUnitStr, Explanations.FnvCustomThread);
                    }
                    else
                    {
                        gosFnvFormBlock = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.563, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnv, ConverterType.Stress), S.StressUnitStr, Explanations.FnvCustomThread);
                    }
                }

                // f_rv is the required shear stress that reduces F'nt in the formula above.
                string gosFRvFormBlock = FormulasBlock.GetNewExplanation("f_{rv} =", S.ToStr(ctx.Frv, ConverterType.Stress), S.StressUnitStr, Explanations.frv);

                string gosPhiFormBlock = FormulasBlock.GetNewExplanation("\\phi =", S.ToStr(ctx.PhiTensileShearCombined, ConverterType.NoUnit), null, Explanations.PhiCombo);

                // Combines the title, the F'nt formula and an inner list of the F_nt, F_nv, f_rv
                // and φ explanations into one nested HTML title.
                string gosTitle = Explanations.FntMod + FormulasBlock.UlWrapper( formulaBlock + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(gosFntFormBlock + gosFnvFormBlock + gosFRvFormBlock + gosPhiFormBlock)));

                // The displayed F'nt value is TensileStressInInteraction; the formula above is
                // display text only.
                block.AddNewExplanation("F'_{nt} =", S.ToStr(ctx.TensileStressInInteraction, ConverterType.Stress), S.StressUnitStr, gosTitle, true);
                block.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
                if (ctx.FireDesign)
                {
                    block.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.NoUnit), null, CheckResultDetails.kbTheta);
                }
            }
            else
            {
                // The header uses the "InterCheck" reference key rather than the LRFD interaction
                // key.
                block.NewHeader(Explanations.InterCheck, AiscSubcodeFormulasFactory.GetCodeRefString("InterCheck"));

                // Only the Failed and NoNeedToCheck outcomes add a message; any other outcome
                // leaves just the header.
                switch (ctx.InteractionCheckOutcome)
                {
                    case PrideZa.ConnectionBasicTypes.Data.CheckOutcome.Failed:
                        block.NewPlainHtml(Explanations.TensionShearCheckFailed, true);
                        break;
                    case PrideZa.ConnectionBasicTypes.Data.CheckOutcome.NoNeedToCheck:
                        block.NewPlainHtml(Explanations.TensionShearNoNeed2Check, true);
                        break;
                    default:
                        break;
                }

                block.NewBlankLine(1);
            }

            // Runs for both branches. In the zero-interaction branch no explanations were added,
            // and a second blank line follows the one already written.
            block.GetExplanations();
            block.NewBlankLine(1);
            return block.GetFormulasBlock();
        }
    }
}

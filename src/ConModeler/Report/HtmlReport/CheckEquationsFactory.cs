/*
 * Turns a connection check result into an HTML fragment of TeX formulas, numbers and units for the
 * report. A caller passes a check identifier to Equation, which looks it up in a static table of
 * renderers. Some table entries are dispatchers that pick a fire-design, anchor or ambient
 * renderer from flags on the data. Most renderers cast the data to one result type, throw for any
 * other type, and fill a new FormulasBlock with a header, one or more equations and, when asked, a
 * "where" list of inputs before returning its HTML. Every number and unit label goes through
 * UnitConvert and Sign, which read the culture of the WPF dispatcher thread. The fire renderers
 * rebuild the ambient and fire resistances from one stored minimum, using the ratio kθ·γM2/γM,fi.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using CI.Common.UnitConverters;
using SyneLin.Connections.Data;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace ConModeler.Report.HtmlReport
{
  /// <summary>
  /// Builds the HTML blocks of formulas and explanations shown for each connection check in the
  /// report. Every number goes through a WPF IValueConverter, so values, units and decimal
  /// separators follow the user's unit settings and the UI culture.
  /// </summary>
  public class CheckEquationsFactory
  {
    /// <summary>
    /// Identifies which check's formula block to render. The numeric values are set explicitly, so
    /// a new member should take a new number rather than shift existing ones, or any code holding
    /// the int would map to a different check.
    /// </summary>
    public enum EqEN
    {
      /// <summary>
      /// Data types expected by key: 17 and 18 need WeldCheckResData, 19 and 20 need
      /// ConcreteBlockCheckResData, and 21 and 22 need BasePlateShearCheckResData. The other
      /// registered keys, up to Nrdp, work on BoltCheckResData.
      /// </summary>
      Tab34_FvRd_bolt = 0,
      Tab34_FbRd = 1,
      Tab34_FtRd_bolt = 2,
      Tab34_BpRd = 3,
      Intrc_Uts2 = 4,
      Intrc_Utts = 5,
      Art39_FsRd = 6,
      Intrc_Utt = 7,
      Intrc_Uts = 8,
      /// <summary>
      /// Ask for ETAG_5224_NRdc to get N_Rk,c on the page. That block prints the N_Rk,c equation
      /// just above N_Rd,c.
      /// </summary>
      ETAG_5224_NRkc = 9,
      ETAG_5224_NRdc = 10,
      ETAG_5232_Vrds = 11,
      ETAG_5232_Vrks = 12,
      ETAG_5233_Vrdcp = 13,
      ETAG_5234_Vrdc = 14,
      ETAG_5234_Vrkc = 15,
      ETAG_524_InteractUtts = 16,
      /// <summary>
      /// The weld check and its utilisation (17, 18) return early for butt welds: one returns an
      /// empty string, the other a fixed resource text.
      /// </summary>
      Art4532_41 = 17,
      Intrc_Ut_Weld = 18,
      ConcreteBlock = 19,
      Intrc_Ut_CrtBlock = 20,
      BasePlate = 21,
      Intrc_Ut_BasePlate = 22,
      Nrdp = 23,
      /// <summary>
      /// Passing any member from 24 to 30 straight to Equation gives null. To get a fire block,
      /// pass the matching ambient member with data whose FireDesign flag is set. The dispatchers
      /// or the renderer itself then choose the fire form.
      /// </summary>
      Tab34_FtRd_bolt_fire = 24,
      Tab34_BpRd_fire = 25,
      Tab34_FvRd_bolt_fire = 26,
      Tab34_FbRd_fire = 27,
      Intrc_Utts_fire = 28,
      Intrc_Utt_fire = 29,
      Intrc_Uts2_fire = 30
    }


    /// <summary>
    /// Maps each check to its renderer once, when the type is initialised. Every renderer takes the
    /// result data and whether to append the "where" explanation list, and returns an HTML
    /// fragment. Several entries point to dispatchers that pick a fire, anchor or ambient renderer
    /// from the data.
    /// </summary>
    private static Dictionary<EqEN, Func<BaseCheckResData, bool, string>> mathJaxExpressions = new Dictionary<EqEN, Func<BaseCheckResData, bool, string>>()
    {
      {
        EqEN.Tab34_FvRd_bolt,
        new Func<BaseCheckResData, bool, string>(Eq_Tab34_FvRd_bolts)
      },
      {
        EqEN.Tab34_FbRd,
        new Func<BaseCheckResData, bool, string>(Eq_Tab34_FbRd)
      },
      {
        EqEN.Tab34_FtRd_bolt,
        new Func<BaseCheckResData, bool, string>(Eq_Tab34_FtRd_bolts)
      },
      {
        EqEN.Tab34_BpRd,
        new Func<BaseCheckResData, bool, string>(Eq_Tab34_BpRd_bolts)
      },
      {
        EqEN.Intrc_Uts2,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Uts2)
      },
      {
        EqEN.Intrc_Utts,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Utts)
      },
      {
        EqEN.Art39_FsRd,
        new Func<BaseCheckResData, bool, string>(Eq_Art391_FsRd)
      },
      {
        EqEN.Intrc_Utt,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Utt)
      },
      {
        EqEN.Intrc_Uts,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Uts)
      },
      {
        EqEN.ETAG_5224_NRdc,
        new Func<BaseCheckResData, bool, string>(Eq_ETAG_5224_NRdc)
      },
      {
        EqEN.Nrdp,
        new Func<BaseCheckResData, bool, string>(Eq_Nrdp)
      },
      {
        EqEN.ETAG_5232_Vrds,
        new Func<BaseCheckResData, bool, string>(Eq_ETAG_5232_Vrds)
      },
      {
        EqEN.ETAG_5233_Vrdcp,
        new Func<BaseCheckResData, bool, string>(Eq_ETAG_5233_Vrdcp)
      },
      {
        EqEN.ETAG_5234_Vrdc,
        new Func<BaseCheckResData, bool, string>(Eq_ETAG_5234_Vrdc)
      },
      {
        EqEN.ETAG_524_InteractUtts,
        new Func<BaseCheckResData, bool, string>(Eq_ETAG_524_InteractUtts)
      },
      {
        EqEN.Art4532_41,
        new Func<BaseCheckResData, bool, string>(Eq_Art4532_41)
      },
      {
        EqEN.Intrc_Ut_Weld,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Ut_Weld)
      },
      {
        EqEN.ConcreteBlock,
        new Func<BaseCheckResData, bool, string>(Eq_ConcreteBlock)
      },
      {
        EqEN.Intrc_Ut_CrtBlock,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Ut_CrtBlock)
      },
      {
        EqEN.BasePlate,
        new Func<BaseCheckResData, bool, string>(Eq_BasePlate)
      },
      {
        EqEN.Intrc_Ut_BasePlate,
        new Func<BaseCheckResData, bool, string>(Eq_Intrc_Ut_BasePlate)
      }
    };


    /// <summary>
    /// Looks up the renderer for the requested check and runs it. A key with no entry returns null
    /// rather than throwing. That covers the fire variants, which are reached through the
    /// FireDesign dispatchers, and the ETAG NRkc, Vrks and Vrkc members.
    /// </summary>
    public static string Equation(EqEN equation, BaseCheckResData data, bool explanation)
    {
      // A missing key gives null. An exception thrown by a renderer for the wrong data type is not
      // caught here, so it reaches the caller.
      if (CheckEquationsFactory.mathJaxExpressions.ContainsKey(equation))
        return CheckEquationsFactory.mathJaxExpressions[equation](data, explanation);
      else
        return null;
    }


    /// <summary>
    /// Ambient bolt shear block, reached from the Tab34_FvRd_bolt key through Eq_Tab34_FvRd_bolts
    /// when FireDesign is false. It writes the Table 3.4 header and one equation comparing F_v,Rd
    /// with V. When explanation is set, it adds the rows β_p, α_v, f_ub, A and the partial factor.
    /// Every number shown is read from the data. Nothing in this method evaluates the formula.
    /// </summary>
    private static string Eq_Tab34_FvRd_bolt(BaseCheckResData data, bool explanation)
    {
      // Null also fails this type test, so null data raises the exception instead of giving an
      // empty block. The same holds for every renderer that starts with this test.
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        // Each converter is passed both to UnitConvert for the number and to Sign for its unit
        // label. A value and the unit printed next to it therefore always come from the same
        // converter.
        var forceConverter = new ForceConverter();
        // The relation symbol is decided from the unconverted values. A resistance equal to the
        // force prints ">=".
        var sign = dataTyped.BoltShearResistance >= dataTyped.BoltShearForce
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");
        // Only the word "Table" comes from the localized resources. The standard reference and the
        // table number are fixed text.
        formulasBlock.NewHeader(CheckResultDetails.ShearCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
        // Horizontal tying shows the partial factor as γMu. The value printed for it further down
        // is still the GammaM2 field.
        if (dataTyped.IsHorizontalTying)
        {
          // The seven arguments follow the printed order: the resistance formula, its value and
          // unit, the relation symbol, the acting-force label, then that force's value and unit.
          formulasBlock.NewEquation("F_{v,Rd} = \\frac{ \\beta_p \\space \\space \\alpha_v f_{ub} " +
            "A}{ \\gamma_{Mu}} =",
            UnitConvert(dataTyped.BoltShearResistance, forceConverter),
            Sign(forceConverter),
            sign,
            "V = ",
            UnitConvert(dataTyped.BoltShearForce, forceConverter),
            Sign(forceConverter));
        }
        else
        {
          // The ambient form, identical to the tying form except for the γ_M2 subscript in the
          // denominator.
          formulasBlock.NewEquation("F_{v,Rd} = \\frac{ \\beta_p \\space \\space \\alpha_v f_{ub} " +
            "A}{ \\gamma_{M2}} =",
            UnitConvert(dataTyped.BoltShearResistance, forceConverter),
            Sign(forceConverter),
            sign,
            "V = ",
            UnitConvert(dataTyped.BoltShearForce, forceConverter),
            Sign(forceConverter));
        }

        if (explanation)
        {
          // These converters are only created when the explanation list is requested, so a block
          // without explanations never builds them.
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var plldConverter = new PLLConverter();
          string csName = CheckResultDetails.Ag;
          // Threads in the shear plane label the area as the tensile area A. Otherwise the label
          // is the gross area Ag. The value is A_fvrd in both cases.
          if (dataTyped.CrossThread)
          {
            csName = CheckResultDetails.A;
          }

          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();

          // β_p and α_v share the Reducingfactor label text, so the two rows differ only in their
          // symbols and values.
          formulasBlock.AddNewExplanation("\\beta_p = ", UnitConvert(dataTyped.Betap, coeffConverter), Sign(coeffConverter), CheckResultDetails.Reducingfactor, false);
          formulasBlock.AddNewExplanation("\\alpha_v = ", UnitConvert(dataTyped.Alfa_v, coeffConverter), Sign(coeffConverter), CheckResultDetails.Reducingfactor, false);
          formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
          // Areas in this file go through PLLConverter (A, A_s, A_c,N, A_c,V, A_eff, A_v). Lengths
          // such as d_0, t, d_m and h_ef go through PLConverter.
          formulasBlock.AddNewExplanation("A = ", UnitConvert(dataTyped.A_fvrd, plldConverter), Sign(plldConverter), csName, false);
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactorHt, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactor, false);
          }

          // In every renderer here, all AddNewExplanation calls come before this call. The bearing
          // renderer depends on that order to place its dimension notes after the list.
          formulasBlock.GetExplanations();

          // Each renderer that writes an explanation list ends it with a blank line.
          formulasBlock.NewBlankLine();
        }
      }

      // When explanation is false, the block holds only the header and the single equation.
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Fire-design bolt shear block, reached through Eq_Tab34_FvRd_bolts when FireDesign is set.
    /// Unlike the ambient form, it does not look at IsHorizontalTying and always labels the partial
    /// factor γ_M2. The main equation prints the stored BoltShearResistance as min{F_v,Rd,
    /// F_t,v,Rd}. The explanation list splits that number into the ambient and fire resistances.
    /// </summary>
    private static string Eq_Tab34_FvRd_bolt_fire(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        // The relation uses the stored minimum, the resistance that governs under fire. A force
        // equal to it prints ">=".
        var sign = dataTyped.BoltShearResistance >= dataTyped.BoltShearForce
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");
        // "EN 1993-1-2 - D1" is the header used by all fire forms in this file: shear, bearing,
        // tension, punching and weld.
        formulasBlock.NewHeader(CheckResultDetails.ShearCheck, "EN 1993-1-2 - D1");
        formulasBlock.NewEquation("\\mathrm{min \\{F_{v,Rd}, F_{t,v,Rd}\\}} = ",
          UnitConvert(dataTyped.BoltShearResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "V = ",
          UnitConvert(dataTyped.BoltShearForce, forceConverter),
          Sign(forceConverter));

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var plldConverter = new PLLConverter();
          string csName = CheckResultDetails.Ag;
          if (dataTyped.CrossThread)
          {
            csName = CheckResultDetails.A;
          }

          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();

          // These zero starting values are never printed, because one of the two branches below
          // always assigns both.
          double designValue = 0.0;
          double fireResistanceDesignValue = 0.0;

          // The stored resistance is the value printed as min{F_v,Rd, F_t,v,Rd}, so the other of
          // the pair is recovered from the ratio r = kbθ·γM2/γM,fi. When r ≤ 1 the fire value
          // governs: the stored number is the fire resistance, and the ambient one is stored / r.
          // When r > 1 the ambient value governs, and the fire one is stored · r. Example: kbθ =
          // 0.5, γM2 = 1.25, γM,fi = 1.0 gives r = 0.625, so a stored 100 kN shows F_v,Rd = 160 kN
          // and F_t,v,Rd = 100 kN. With r = 1.2 the same 100 kN shows F_v,Rd = 100 kN and F_t,v,Rd
          // = 120 kN. At r = 1 both are equal.
          if (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi <= 1)
          {
            // If r is 0 (kbTheta or GammaM2 zero), this branch is taken and the double division
            // gives infinity, or NaN when the stored value is also 0. No exception is raised. If
            // GammaMfi is 0, r becomes infinite or NaN, and the split falls to the else branch.
            designValue = dataTyped.BoltShearResistance / (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
            fireResistanceDesignValue = dataTyped.BoltShearResistance;
          }
          else
          {
            designValue = dataTyped.BoltShearResistance;
            fireResistanceDesignValue = dataTyped.BoltShearResistance * (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
          }

          // The main equation shows only the governing min, so the ambient formula is spelled out
          // here with its back-calculated value.
          formulasBlock.AddNewExplanation("F_{v,Rd} = \\frac{ \\beta_p \\space \\space \\alpha_v f_{ub} " +
            "A}{ \\gamma_{M2}} = ", UnitConvert(designValue, forceConverter), Sign(forceConverter), CheckResultDetails.ShearResistance, false);
          // The inputs of the ambient formula follow its restated value, in the same order as the
          // ambient shear list.
          formulasBlock.AddNewExplanation("\\beta_p = ", UnitConvert(dataTyped.Betap, coeffConverter), Sign(coeffConverter), CheckResultDetails.Reducingfactor, false);
          formulasBlock.AddNewExplanation("\\alpha_v = ", UnitConvert(dataTyped.Alfa_v, coeffConverter), Sign(coeffConverter), CheckResultDetails.Reducingfactor, false);
          formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
          formulasBlock.AddNewExplanation("A = ", UnitConvert(dataTyped.A_fvrd, plldConverter), Sign(plldConverter), csName, false);
          formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          // Placed after γ_M2 so that the fire formula's own inputs, k_bθ and γ_M,fi, come right
          // below it.
          formulasBlock.AddNewExplanation("F_{t,v,Rd} = F_{v,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", UnitConvert(fireResistanceDesignValue, forceConverter), Sign(forceConverter), CheckResultDetails.ShearResistanceFire, false);
          formulasBlock.AddNewExplanation("k_{b \\theta} = ", UnitConvert(dataTyped.kbTheta, coeffConverter), Sign(coeffConverter), CheckResultDetails.kbTheta, false);
          formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", UnitConvert(dataTyped.GammaMfi, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactorFire, false);

          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Bearing block for bolts and anchors. It is registered directly, with no dispatcher, so it
    /// handles fire design itself. It makes three separate choices: the header (fire, thin plate or
    /// standard), the main equation (slotted hole, anchor, fire, thin plate or standard), and the
    /// explanation list (full or reduced αb form, each with its own thin-plate and fire rows).
    /// </summary>
    private static string Eq_Tab34_FbRd(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();
      var forceConverter = new ForceConverter();
      var dataTyped = data as BoltCheckResData;
      if (dataTyped != null)
      {
        // Plate thickness below 0.003, in the unit the data is stored in, is treated as a thin
        // plate. This one flag switches the header to EN 1993-1-5 Table 8.4, the formula to the
        // 2.5·αb·kt form, the explanation from k1 to kt, and turns on the spacing checks collected
        // in NotRespected.
        bool slimPlates = dataTyped.Th_fbrd < 0.003;
        // A bearing resistance equal to the force prints ">=", as in the shear check.
        var sign = dataTyped.BoltBearingResistance >= dataTyped.BoltBearingForce
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");

        // The header is chosen in order: fire design first, then thin plate, then the standard EN
        // 1993-1-8 table. A thin plate under fire design therefore gets the fire header.
        if (dataTyped.FireDesign)
        {
          formulasBlock.NewHeader(CheckResultDetails.BearCheck, "EN 1993-1-2 - D1");
        }
        else if (slimPlates)
        {
          formulasBlock.NewHeader(CheckResultDetails.BearCheck, "EN 1993-1-5 " + Properties.Resources.Table + " 8.4");
        }
        else
        {
          formulasBlock.NewHeader(CheckResultDetails.BearCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
        }

        // Branch order matters. A slotted hole wins over Anchor, and Anchor wins over FireDesign,
        // so a slotted or anchored bolt under fire shows its ambient formula in the main equation.
        if (dataTyped.SlottedHole)
        {
          string slottedFormula = "";
          // Horizontal tying only changes the denominator symbol to γ_Mu. The numerator keeps the
          // 0.6 factor in both forms.
          if (dataTyped.IsHorizontalTying)
          {
            slottedFormula = "F_{b,Rd} = \\frac{ xxx \\space k_1 \\space \\alpha_b \\space f_u \\space dt}{ \\gamma_{Mu}} =";
          }
          else
          {
            slottedFormula = "F_{b,Rd} = \\frac{ xxx \\space k_1 \\space \\alpha_b \\space f_u \\space dt}{ \\gamma_{M2}} =";
          }

          // The slotted-hole factor 0.6 is inserted through CoeffFormat so it matches the culture
          // of the other numbers.
          var coeff = CoeffFormat(0.6);
          // Replacing the placeholder, rather than joining strings, keeps the coefficient inside
          // the numerator of the \frac.
          var replace = slottedFormula.Replace("xxx", coeff);
          // A slotted hole still prints the relation with V. Under fire design this uses the
          // stored BoltBearingResistance with the ambient slotted formula.
          formulasBlock.NewEquation(replace,
            UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
            Sign(forceConverter),
            sign,
            "V = ",
            UnitConvert(dataTyped.BoltBearingForce, forceConverter),
            Sign(forceConverter));
        }
        else if (dataTyped.Anchor)
        {
          // Anchors print only the resistance, with no relation or acting force. The formula
          // writes d and t as separate factors where the other forms write dt.
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.NewEquation("F_{b,Rd} = \\frac{ k_1 \\space " +
              "\\alpha_b \\space f_u \\space d \\space t}{ \\gamma_{Mu}} = ",
              UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
              Sign(forceConverter));
          }
          else
          {
            formulasBlock.NewEquation("F_{b,Rd} = \\frac{ k_1 \\space " +
              "\\alpha_b \\space f_u \\space d \\space t}{ \\gamma_{M2}} = ",
              UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
              Sign(forceConverter));
          }
        }
        else if (dataTyped.FireDesign)
        {
          // Reached only when neither SlottedHole nor Anchor is set. Thin plates under fire also
          // land here, so for them the 2.5·αb·kt formula appears only in the explanation list.
          formulasBlock.NewEquation("\\mathrm{min \\{F_{b,Rd}, F_{t,b,Rd}\\}} = ",
            UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
            Sign(forceConverter),
            sign, // the relation has to be written manualy here because of the resistance mode
            "V = ",
            UnitConvert(dataTyped.BoltBearingForce, forceConverter),
            Sign(forceConverter));
        }
        else if (slimPlates)
        {
          // Thin-plate form with the constant 2.5 and the factor k_t in place of k_1. It is chosen
          // only outside fire design and for holes that are neither slotted nor anchored.
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.NewEquation("F_{b,Rd} = \\frac{2.5 \\space " +
              "\\alpha_b \\space k_t \\space f_u \\space d \\space t}{ \\gamma_{Mu}} = ",
              UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
              Sign(forceConverter),
              sign,
              "V = ",
              UnitConvert(dataTyped.BoltBearingForce, forceConverter),
              Sign(forceConverter));
          }
          else
          {
            formulasBlock.NewEquation("F_{b,Rd} = \\frac{2.5 \\space " +
              "\\alpha_b \\space k_t \\space f_u \\space d \\space t}{ \\gamma_{M2}} = ",
              UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
              Sign(forceConverter),
              sign,
              "V = ",
              UnitConvert(dataTyped.BoltBearingForce, forceConverter),
              Sign(forceConverter));
          }
        }
        else
        {
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.NewEquation("F_{b,Rd} = \\frac{ k_1 \\space " +
              "\\alpha_b \\space f_u \\space dt}{ \\gamma_{Mu}} = ",
              UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
              Sign(forceConverter),
              sign,
              "V = ",
              UnitConvert(dataTyped.BoltBearingForce, forceConverter),
              Sign(forceConverter));
          }
          else
          {
            formulasBlock.NewEquation("F_{b,Rd} = \\frac{ k_1 \\space " +
              "\\alpha_b \\space f_u \\space dt}{ \\gamma_{M2}} = ",
              UnitConvert(dataTyped.BoltBearingResistance, forceConverter),
              Sign(forceConverter),
              sign,
              "V = ",
              UnitConvert(dataTyped.BoltBearingForce, forceConverter),
              Sign(forceConverter));
          }
        }
        // Everything below depends on the explanation flag. Without it, the thin-plate spacing
        // checks are skipped, so no dimension notes are written even when a spacing is short.
        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          // PLConverter here formats the distances e1, e2, p1, p2, d0, d and t, which are all
          // lengths.
          var pldConverter = new PLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // Collects one line for each thin-plate spacing that falls below its minimum. The lines
          // are printed as a list after the explanations, under a heading, and only when at least
          // one was added.
          IList<string> NotRespected = new List<string>();

          // Overwritten by the split below in every case, whether or not FireDesign is set.
          double designValue = 0.0;
          double fireResistanceDesignValue = 0.0;

          // Same split of the stored bearing resistance into ambient and fire values as in the
          // fire shear check. It is computed for every bearing explanation, but the two results
          // are printed only when FireDesign is set. Example: r = 0.8 and a stored 80 kN give
          // F_b,Rd = 100 kN and F_t,b,Rd = 80 kN.
          if (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi <= 1)
          {
            designValue = dataTyped.BoltBearingResistance / (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
            fireResistanceDesignValue = dataTyped.BoltBearingResistance;
          }
          else
          {
            designValue = dataTyped.BoltBearingResistance;
            fireResistanceDesignValue = dataTyped.BoltBearingResistance * (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
          }

          // With ApplyBearingCheck set, the full αb formula with e1, p1, e2, p2 and d0 is
          // explained. Otherwise αb reduces to min(fub/fu, 1), k1 is shown without its formula,
          // and no distances are listed.
          if (dataTyped.ApplyBearingCheck)
          {
            // The thin-plate and standard paths differ only in their factor row: k_t for thin
            // plates, the full k_1 formula otherwise. Every row from α_b onward is shared.
            if (slimPlates)
            {
              // In fire design the main equation shows only the min, so the ambient F_b,Rd formula
              // is repeated here with the back-calculated value.
              if (dataTyped.FireDesign)
              {
                formulasBlock.AddNewExplanation("F_{b,Rd} = \\frac{2.5 \\space " +
                "\\alpha_b \\space k_t \\space f_u \\space d \\space t}{ \\gamma_{M2}} = ",
                UnitConvert(designValue, forceConverter),
                Sign(forceConverter),
                CheckResultDetails.BearResistance,
                false);
              }
              // Printed value is the stored Kt. The expression with t is shown as text only.
              formulasBlock.AddNewExplanation("k_t = \\text{min}( \\frac{0.8 t + 1.5}{2.5}, 1.0) =", UnitConvert(dataTyped.Kt, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_t, false);
            }
            else
            {
              if (dataTyped.FireDesign)
              {
                formulasBlock.AddNewExplanation("F_{b,Rd} = \\frac{ k_1 \\space " +
                  "\\alpha_b \\space f_u \\space dt}{ \\gamma_{M2}} = ",
                  UnitConvert(designValue, forceConverter), Sign(forceConverter), CheckResultDetails.BearResistance, false);
              }
              // The value beside the k_1 formula is the stored K1. The min is not evaluated here,
              // so text and number agree only when the calculation used the same expression.
              formulasBlock.AddNewExplanation("k_1 = \\text{min}(2.8 \\dfrac{e_2}{d_0} - 1.7, 1.4 \\dfrac{p_2}{d_0} - 1.7, 2.5) =", UnitConvert(dataTyped.K1, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_1, false);
            }

            // Example: e1 = 30 and d0 = 14 give 30/42 ≈ 0.714. p1 = 50 gives 50/42 − 0.25 ≈ 0.940.
            // fub/fu = 800/360 ≈ 2.22. The min is therefore 0.714, which Alpha_b would hold if the
            // calculation used these inputs.
            formulasBlock.AddNewExplanation("\\alpha_b = \\text{min}(\\dfrac{e_1}{3 d_0}, \\dfrac{p_1}{3 d_0} " +
              "- \\dfrac{1}{4}, \\dfrac{f_{ub}}{f_u}, 1) = ", UnitConvert(dataTyped.Alpha_b, coeffConverter), Sign(coeffConverter), CheckResultDetails.bearingFactorAlphaB, false);
            // Distances are listed as e2, p2, d0 (the inputs of k1) and then e1, p1 (the inputs of
            // αb), followed by the strengths and the bolt and plate sizes.
            formulasBlock.AddNewExplanation("e_2 = ", UnitConvert(dataTyped.BearingEdgeDist_e2_EN, pldConverter), Sign(pldConverter), CheckResultDetails.e2bearingEN, false);
            formulasBlock.AddNewExplanation("p_2 = ", UnitConvert(dataTyped.BearingInterDist_p2_EN, pldConverter), Sign(pldConverter), CheckResultDetails.p2bearingEN, false);
            formulasBlock.AddNewExplanation("d_0 = ", UnitConvert(dataTyped.BoreHoleDiameter, pldConverter), Sign(pldConverter), CheckResultDetails.d0, false);
            formulasBlock.AddNewExplanation("e_1 = ", UnitConvert(dataTyped.BearingEdgeDist_e1_EN, pldConverter), Sign(pldConverter), CheckResultDetails.e1bearingEN, false);
            formulasBlock.AddNewExplanation("p_1 = ", UnitConvert(dataTyped.BearingInterDist_p1_EN, pldConverter), Sign(pldConverter), CheckResultDetails.p1bearingEN, false);
            formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
            formulasBlock.AddNewExplanation("f_u = ", UnitConvert(dataTyped.Fu_bearing, stressConverter), Sign(stressConverter), CheckResultDetails.f_u, false);
            formulasBlock.AddNewExplanation("d = ", UnitConvert(dataTyped.D_fbrd, pldConverter), Sign(pldConverter), CheckResultDetails.bolt_diam, false);
            // Same Th_fbrd field that sets slimPlates. The row shows it after conversion to the
            // user's length unit, while the 0.003 test above uses the stored value.
            formulasBlock.AddNewExplanation("t = ", UnitConvert(dataTyped.Th_fbrd, pldConverter), Sign(pldConverter), CheckResultDetails.PlateTh, false);
            if (dataTyped.IsHorizontalTying)
            {
              formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
                CheckResultDetails.SafetyFactorHt, false);
            }
            else
            {
              formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
                CheckResultDetails.SafetyFactor, false);
            }

            // The fire rows come after the partial factor row, so the list reads ambient inputs
            // first and then the fire reduction.
            if (dataTyped.FireDesign)
            {
              formulasBlock.AddNewExplanation("F_{t,b,Rd} = F_{b,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", UnitConvert(fireResistanceDesignValue, forceConverter), Sign(forceConverter), CheckResultDetails.BearResistanceFire, false);
              formulasBlock.AddNewExplanation("k_{b \\theta} = ", UnitConvert(dataTyped.kbTheta, coeffConverter), Sign(coeffConverter), CheckResultDetails.kbTheta, false);
              formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", UnitConvert(dataTyped.GammaMfi, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactorFire, false);
            }
            if (slimPlates)
            {
              // Thin-plate minimums checked here: e1 ≥ d0, p1 ≥ 3·d0, e2 ≥ 1.5·d0, p2 ≥ 3·d0.
              // Example with d0 = 14 mm: e1 ≥ 14, p1 ≥ 42, e2 ≥ 21 and p2 ≥ 42 mm. A shorter
              // distance adds a line but does not change the computed resistance shown above.
              if (dataTyped.BearingEdgeDist_e1_EN < dataTyped.BoreHoleDiameter)
              {
                // Each note is one string: the localized phrase, the KaTeX symbol, the converted
                // value and unit, the "not greater or equal" phrase, and then the limit symbol
                // with its converted value and unit.
                NotRespected.Add(ConModeler.Report.HtmlReport.Resources.Explanations.TheDimension +
                  " " + FormulasBlock.KaTeX("e_1=") + " " +
                  UnitConvert(dataTyped.BearingEdgeDist_e1_EN, pldConverter) +
                  " " + Sign(pldConverter) + " " +
                  ConModeler.Report.HtmlReport.Resources.Explanations.NotGreaterOrEqualTo + " " +
                  FormulasBlock.KaTeX("d_0 =") + " " +
                  UnitConvert(dataTyped.BoreHoleDiameter, pldConverter) + " " + Sign(pldConverter));
              }
              // The limit 3·d0 is multiplied in stored units and then converted, so it prints as
              // one converted number. With d0 = 18 mm, any p1 below 54 mm adds this note.
              if (dataTyped.BearingInterDist_p1_EN < 3 * dataTyped.BoreHoleDiameter)
              {
                NotRespected.Add(ConModeler.Report.HtmlReport.Resources.Explanations.TheDimension +
                  " " + FormulasBlock.KaTeX("p_1=") + " " +
                  UnitConvert(dataTyped.BearingInterDist_p1_EN, pldConverter) +
                  " " + Sign(pldConverter) + " " +
                  ConModeler.Report.HtmlReport.Resources.Explanations.NotGreaterOrEqualTo + " " +
                  FormulasBlock.KaTeX("3 \\cdot d_0 =") + " " +
                  UnitConvert(3 * dataTyped.BoreHoleDiameter, pldConverter) + " " + Sign(pldConverter));
              }
              if (dataTyped.BearingEdgeDist_e2_EN < 1.5 * dataTyped.BoreHoleDiameter)
              {
                NotRespected.Add(ConModeler.Report.HtmlReport.Resources.Explanations.TheDimension +
                  " " + FormulasBlock.KaTeX("e_2=") + " " +
                  UnitConvert(dataTyped.BearingEdgeDist_e2_EN, pldConverter) +
                  " " + Sign(pldConverter) + " " +
                  ConModeler.Report.HtmlReport.Resources.Explanations.NotGreaterOrEqualTo + " " +
                  FormulasBlock.KaTeX("1.5 \\cdot d_0 =") + " " +
                  UnitConvert(1.5 * dataTyped.BoreHoleDiameter, pldConverter) + " " + Sign(pldConverter));
              }
              if (dataTyped.BearingInterDist_p2_EN < 3 * dataTyped.BoreHoleDiameter)
              {
                NotRespected.Add(ConModeler.Report.HtmlReport.Resources.Explanations.TheDimension +
                 " " + FormulasBlock.KaTeX("p_2=") + " " +
                 UnitConvert(dataTyped.BearingInterDist_p2_EN, pldConverter) +
                 " " + Sign(pldConverter) + " " +
                 ConModeler.Report.HtmlReport.Resources.Explanations.NotGreaterOrEqualTo + " " +
                 FormulasBlock.KaTeX("3 \\cdot d_0 =") + " " +
                 UnitConvert(3 * dataTyped.BoreHoleDiameter, pldConverter) + " " + Sign(pldConverter));
              }
            }
          }
          else
          {
            // Without the bearing check, none of the spacing tests run. NotRespected stays empty
            // and no dimension heading is written.
            if (slimPlates)
            {
              if (dataTyped.FireDesign)
              {
                formulasBlock.AddNewExplanation("F_{b,Rd} = \\frac{2.5 \\space " +
                  "\\alpha_b \\space k_t \\space f_u \\space d \\space t}{ \\gamma_{M2}} = ",
                  UnitConvert(designValue, forceConverter),
                  Sign(forceConverter),
                  CheckResultDetails.BearResistance,
                  false);
              }
              formulasBlock.AddNewExplanation("k_t = \\text{min}( \\frac{0.8 t + 1.5}{2.5}, 1.0) =", UnitConvert(dataTyped.Kt, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_t, false);
            }
            else
            {
              if (dataTyped.FireDesign)
              {
                formulasBlock.AddNewExplanation("F_{b,Rd} = \\frac{ k_1 \\space " +
                  "\\alpha_b \\space f_u \\space dt}{ \\gamma_{M2}} = ",
                  UnitConvert(designValue, forceConverter),
                  Sign(forceConverter),
                  CheckResultDetails.BearResistance,
                  false);
              }
              formulasBlock.AddNewExplanation("k_1 =", UnitConvert(dataTyped.K1, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_1, false);
            }

            // Example: fub = 800 and fu = 360 give 2.22, capped to 1. fub = 400 and fu = 510 give
            // about 0.784. The printed number is still the stored Alpha_b.
            formulasBlock.AddNewExplanation("\\alpha_b = \\text{min}(\\dfrac{f_{ub}}{f_u}, 1) = ",
              UnitConvert(dataTyped.Alpha_b, coeffConverter), Sign(coeffConverter), CheckResultDetails.bearingFactorAlphaB, false);

            formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
            formulasBlock.AddNewExplanation("f_u = ", UnitConvert(dataTyped.Fu_bearing, stressConverter), Sign(stressConverter), CheckResultDetails.f_u, false);
            formulasBlock.AddNewExplanation("d = ", UnitConvert(dataTyped.D_fbrd, pldConverter), Sign(pldConverter), CheckResultDetails.bolt_diam, false);
            formulasBlock.AddNewExplanation("t = ", UnitConvert(dataTyped.Th_fbrd, pldConverter), Sign(pldConverter), CheckResultDetails.PlateTh, false);
            if (dataTyped.IsHorizontalTying)
            {
              formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
                CheckResultDetails.SafetyFactorHt, false);
            }
            else
            {
              formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
                CheckResultDetails.SafetyFactor, false);
            }

            if (dataTyped.FireDesign)
            {
              formulasBlock.AddNewExplanation("F_{t,b,Rd} = F_{b,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ " +
                "\\gamma_{M,fi}} = ",
                UnitConvert(fireResistanceDesignValue, forceConverter),
                Sign(forceConverter),
                CheckResultDetails.BearResistanceFire,
              false);
              formulasBlock.AddNewExplanation("k_{b \\theta} = ", UnitConvert(dataTyped.kbTheta, coeffConverter), Sign(coeffConverter), CheckResultDetails.kbTheta, false);
              formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", UnitConvert(dataTyped.GammaMfi, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactorFire, false);
            }
          }
          formulasBlock.GetExplanations();

          // The dimension notes are added after GetExplanations so the list appears below the
          // explanation table.
          if (NotRespected.Count != 0)
          {
            formulasBlock.NewBlankLine();
            formulasBlock.NewPlainHtml(ConModeler.Report.HtmlReport.Resources.Explanations.EcenBearingDistancesInfo);
            foreach (string dimensionNotRepected in NotRespected)
            {
              // Each collected note is written as a list item ("li") with CData content, because
              // the notes already hold rendered KaTeX and unit text.
              formulasBlock.NewPlainHtml(dimensionNotRepected, false, EquationPart.CData, "li");
            }
            formulasBlock.NewBlankLine();
          }
        }
      }

      // Bearing is the only renderer here that can append a list of notes after its explanations.
      // The returned HTML holds them when any were collected.
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Ambient bolt tension block, reached from Eq_Tab34_FtRd_bolts for bolts that are neither
    /// anchors nor under fire design. It prints F_t,Rd with a relation to F_t, and the inputs k_2,
    /// f_ub, A_s and the partial factor when asked.
    /// </summary>
    private static string Eq_Tab34_FtRd_bolt(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        // This uses a strict comparison, so a tension resistance exactly equal to the force prints
        // "<".
        var sign = dataTyped.BoltTensionResistance > dataTyped.BoltTensionForce
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");
        formulasBlock.NewHeader(CheckResultDetails.TensionCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
        // Horizontal tying swaps only the γ subscript. Both forms print the same stored resistance
        // and force.
        if (dataTyped.IsHorizontalTying)
        {
          formulasBlock.NewEquation("F_{t,Rd} = \\frac{ k_2 \\space f_{ub}\\space A_s}{ \\gamma_{Mu}} = ",
          UnitConvert(dataTyped.BoltTensionResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "F_t = ",
          UnitConvert(dataTyped.BoltTensionForce, forceConverter),
          Sign(forceConverter));
        }
        else
        {
          formulasBlock.NewEquation("F_{t,Rd} = \\frac{ k_2 \\space f_{ub}\\space A_s}{ \\gamma_{M2}} = ",
          UnitConvert(dataTyped.BoltTensionResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "F_t = ",
          UnitConvert(dataTyped.BoltTensionForce, forceConverter),
          Sign(forceConverter));
        }

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // k_2 uses the generic Factor label, the same text the anchor block uses for c.
          formulasBlock.AddNewExplanation("k_2 = ", UnitConvert(dataTyped.K2, coeffConverter), Sign(coeffConverter), CheckResultDetails.Factor, false);
          formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
          // Tension reads A_ftrd, a different field from the A_fvrd shown in shear, under the same
          // CheckResultDetails.A label.
          formulasBlock.AddNewExplanation("A_s = ", UnitConvert(dataTyped.A_ftrd, plldConverter), Sign(plldConverter), CheckResultDetails.A, false);
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactorHt, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactor, false);
          }
          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Fire-design bolt tension block, reached from Eq_Tab34_FtRd_bolts only for bolts that are not
    /// anchors. It always labels the factor γ_M2 and prints the stored BoltTensionResistance as
    /// min{F_t,Rd, F_t,t,Rd}.
    /// </summary>
    private static string Eq_Tab34_FtRd_bolt_fire(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        // Same strict comparison as the ambient tension form, so equal resistance and force print
        // "<".
        var sign = dataTyped.BoltTensionResistance > dataTyped.BoltTensionForce
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");
        formulasBlock.NewHeader(CheckResultDetails.TensionCheck, "EN 1993-1-2 - D1");

        // No γ or input is shown in the main line. The split into ambient and fire values appears
        // only in the explanation list.
        formulasBlock.NewEquation("\\mathrm{min \\{F_{t,Rd}, F_{t,t,Rd}\\}} = ",
          UnitConvert(dataTyped.BoltTensionResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "F_t = ",
          UnitConvert(dataTyped.BoltTensionForce, forceConverter),
          Sign(forceConverter));

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();

          double designValue = 0.0;
          double fireResistanceDesignValue = 0.0;

          // Splits the stored tension resistance into F_t,Rd and F_t,t,Rd with r = kbθ·γM2/γM,fi.
          // The stored value is the smaller of the two, so it lands on the fire side when r ≤ 1
          // and on the ambient side otherwise. Example: r = 0.5 and a stored 50 kN show F_t,Rd =
          // 100 kN.
          if (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi <= 1)
          {
            designValue = dataTyped.BoltTensionResistance / (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
            fireResistanceDesignValue = dataTyped.BoltTensionResistance;
          }
          else
          {
            designValue = dataTyped.BoltTensionResistance;
            fireResistanceDesignValue = dataTyped.BoltTensionResistance * (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
          }

          // The ambient tension formula is restated with the back-calculated F_t,Rd. Its inputs
          // follow, and the fire formula comes after them.
          formulasBlock.AddNewExplanation("F_{t,Rd} = \\frac{ k_2 \\space f_{ub}\\space A_s}{ \\gamma_{M2}} = ", UnitConvert(designValue, forceConverter), Sign(forceConverter), CheckResultDetails.TensionResistance, false);
          formulasBlock.AddNewExplanation("k_2 = ", UnitConvert(dataTyped.K2, coeffConverter), Sign(coeffConverter), CheckResultDetails.Factor, false);
          formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
          formulasBlock.AddNewExplanation("A_s = ", UnitConvert(dataTyped.A_ftrd, plldConverter), Sign(plldConverter), CheckResultDetails.A, false);
          formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          formulasBlock.AddNewExplanation("F_{t,t,Rd} = F_{t,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", UnitConvert(fireResistanceDesignValue, forceConverter), Sign(forceConverter), CheckResultDetails.TensionResistanceFire, false);
          formulasBlock.AddNewExplanation("k_{b \\theta} = ", UnitConvert(dataTyped.kbTheta, coeffConverter), Sign(coeffConverter), CheckResultDetails.kbTheta, false);
          formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", UnitConvert(dataTyped.GammaMfi, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactorFire, false);

          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    private static string Eq_Tab34_BpRd_bolts(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      // Sends punching to the fire renderer when FireDesign is set. Anchors do not branch here, so
      // a fire-design anchor also gets the fire form.
      if ((data as BoltCheckResData).FireDesign)
      {
        return Eq_Tab34_BpRd_Fire(data, explanation);
      }
      else
      {
        return Eq_Tab34_BpRd(data, explanation);
      }
    }


    private static string Eq_Tab34_FvRd_bolts(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      // Picks the fire or ambient shear renderer. Both throw for data that is not
      // BoltCheckResData.
      if ((data as BoltCheckResData).FireDesign)
      {
        return Eq_Tab34_FvRd_bolt_fire(data, explanation);
      }
      else
      {
        return Eq_Tab34_FvRd_bolt(data, explanation);
      }
    }


    private static string Eq_Tab34_FtRd_bolts(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      // Anchors take precedence over fire design in tension. An anchor with FireDesign set still
      // gets the anchor formula with factor c.
      BoltCheckResData dataTyped = data as BoltCheckResData;
      if (dataTyped != null && dataTyped.Anchor)
      {
        return Eq_Tab34_FtRd_anchor(data, explanation);
      }
      else if (dataTyped.FireDesign)
      {
        return Eq_Tab34_FtRd_bolt_fire(data, explanation);
      }
      else
      {
        return Eq_Tab34_FtRd_bolt(data, explanation);
      }
    }


    /// <summary>
    /// Anchor tension block, reached from Eq_Tab34_FtRd_bolts whenever Anchor is set. It keeps the
    /// Table 3.4 header and the γ_Mu/γ_M2 switch, and no fire form is produced for anchors in
    /// tension.
    /// </summary>
    private static string Eq_Tab34_FtRd_anchor(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();

        formulasBlock.NewHeader(CheckResultDetails.TensionCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");

        // Like the anchor bearing form, this prints only the resistance, with no relation or
        // acting force.
        if (dataTyped.IsHorizontalTying)
        {
          // The anchor tension formula has the extra reduction factor c (DecreaseFtrd) and no
          // comparison with the acting force.
          formulasBlock.NewEquation("F_{t,Rd} = \\frac{ c \\space k_2 \\space f_{ub} \\space A_s}{ \\gamma_{Mu}} = ", UnitConvert(dataTyped.BoltTensionResistance, forceConverter), Sign(forceConverter));
        }
        else
        {
          formulasBlock.NewEquation("F_{t,Rd} = \\frac{ c \\space k_2 \\space f_{ub} \\space A_s}{ \\gamma_{M2}} = ", UnitConvert(dataTyped.BoltTensionResistance, forceConverter), Sign(forceConverter));
        }

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // c is read from DecreaseFtrd. It is the only row that differs from the bolt tension
          // list.
          formulasBlock.AddNewExplanation("c = ", UnitConvert(dataTyped.DecreaseFtrd, coeffConverter), Sign(coeffConverter), CheckResultDetails.Factor, false);
          formulasBlock.AddNewExplanation("k_2 = ", UnitConvert(dataTyped.K2, coeffConverter), Sign(coeffConverter), CheckResultDetails.Factor, false);
          formulasBlock.AddNewExplanation("f_{ub} = ", UnitConvert(dataTyped.Fub, stressConverter), Sign(stressConverter), CheckResultDetails.f_ub, false);
          formulasBlock.AddNewExplanation("A_s = ", UnitConvert(dataTyped.A_ftrd, plldConverter), Sign(plldConverter), CheckResultDetails.A, false);
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactorHt, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactor, false);
          }
          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Formats a fixed coefficient through the coefficient converter, so it uses the user's decimal
    /// separator, and strips trailing '0' and ' ' characters. For example, "0.600 " becomes "0.6",
    /// and in a comma culture "0,600" becomes "0,6".
    /// </summary>
    private static string CoeffFormat(double coeff)
    {
      var coeffConverter = new CoeffConverter();
      // The constants passed in this file (0.5, 0.6, 0.8, 0.9, 1.4) all end in a non-zero digit,
      // so trimming stops there. For example, 1.4 formatted as "1.400" ends as "1.4".
      return UnitConvert(coeff, coeffConverter).TrimEnd(new[] { '0', ' ' });
    }


    /// <summary>
    /// Puts a culture-formatted coefficient into a TeX template. Constants such as 0.6, 0.8, 1.4,
    /// 0.9 and 0.5 are written as the "xxx" placeholder instead of literal text, so the report
    /// shows the same decimal separator as the converted values. Every occurrence of the
    /// placeholder is replaced.
    /// </summary>
    private static string ReplaceCoeffs(string form, string tobeReplaced, double coeff)
    {
      // The coefficient is formatted once and then used for every placeholder in the template.
      var value = CoeffFormat(coeff);
      var replace = form.Replace(tobeReplaced, value);
      return replace;
    }


    /// <summary>
    /// Ambient punching block, reached through Eq_Tab34_BpRd_bolts when FireDesign is false. Bolts
    /// compare B_p,Rd with F_t, while anchors print only B_p,Rd. In every branch, 0.6 goes into the
    /// numerator through ReplaceCoeffs.
    /// </summary>
    private static string Eq_Tab34_BpRd(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        // The relation comes from the force/resistance ratio. A ratio of 1 or less prints ">=".
        var sign = dataTyped.BoltTensionForce / dataTyped.BoltPunchingResistance <= 1
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");

        // Unlike bearing, punching has no thin-plate or fire header choice here, because the fire
        // case is sent to Eq_Tab34_BpRd_Fire.
        formulasBlock.NewHeader(CheckResultDetails.PunchCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");

        // Anchors print only B_p,Rd. Bolts also print the relation to F_t.
        if (dataTyped.Anchor)
        {
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.NewEquation(ReplaceCoeffs("B_{p,Rd} = \\frac{xxx \\space \\pi \\space d_m \\space t_p " +
              "\\space f_u \\space}{ \\gamma_{Mu}} = ", "xxx", 0.6),
              UnitConvert(dataTyped.BoltPunchingResistance, forceConverter),
              Sign(forceConverter));
          }
          else
          {
            formulasBlock.NewEquation(ReplaceCoeffs("B_{p,Rd} = \\frac{xxx \\space \\pi \\space d_m" +
              " \\space t_p \\space f_u \\space}{ \\gamma_{M2}} = ", "xxx", 0.6),
              UnitConvert(dataTyped.BoltPunchingResistance, forceConverter),
              Sign(forceConverter));
          }
        }
        else
        {
          // Bolt branches differ only in the γ subscript. Both print the relation and F_t.
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.NewEquation(ReplaceCoeffs("B_{p,Rd} = \\frac{xxx \\space \\pi \\space d_m \\space t_p " +
              "\\space f_u \\space}{ \\gamma_{Mu}} = ", "xxx", 0.6),
              UnitConvert(dataTyped.BoltPunchingResistance, forceConverter),
              Sign(forceConverter),
              sign,
              "F_t = ",
              UnitConvert(dataTyped.BoltTensionForce, forceConverter),
              Sign(forceConverter));
          }
          else
          {
            formulasBlock.NewEquation(ReplaceCoeffs("B_{p,Rd} = \\frac{xxx \\space \\pi \\space d_m \\space t_p " +
              "\\space f_u \\space}{ \\gamma_{M2}} = ", "xxx", 0.6),
              UnitConvert(dataTyped.BoltPunchingResistance, forceConverter),
              Sign(forceConverter),
              sign,
              "F_t = ",
              UnitConvert(dataTyped.BoltTensionForce, forceConverter),
              Sign(forceConverter));
          }
        }
        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var pLConverter = new PLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // Punching reads its own fields Dm_Bprd, Tp_Bprd and Fu_Bprd. The thickness and strength
          // here can therefore differ from the t and f_u rows of the bearing block.
          formulasBlock.AddNewExplanation("d_m = ", UnitConvert(dataTyped.Dm_Bprd, pLConverter), Sign(pLConverter), CheckResultDetails.d_m, false);
          formulasBlock.AddNewExplanation("t_p = ", UnitConvert(dataTyped.Tp_Bprd, pLConverter), Sign(pLConverter), CheckResultDetails.Thickness, false);
          formulasBlock.AddNewExplanation("f_u = ", UnitConvert(dataTyped.Fu_Bprd, stressConverter), Sign(stressConverter), CheckResultDetails.f_u, false);
          if (dataTyped.IsHorizontalTying)
          {
            formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactorHt, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactor, false);
          }
          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Fire punching block. Unlike the ambient form, it always prints the relation with F_t,
    /// anchors included, and labels γ_M2 whatever IsHorizontalTying holds.
    /// </summary>
    private static string Eq_Tab34_BpRd_Fire(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        // Example: F_t = 90 and a stored 120 give 0.75, which prints ">=". A zero resistance makes
        // the ratio infinite, or NaN when the force is also zero, and both print "<".
        var sign = dataTyped.BoltTensionForce / dataTyped.BoltPunchingResistance <= 1
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");

        formulasBlock.NewHeader(CheckResultDetails.PunchCheck, "EN 1993-1-2 - D1");

        // The stored BoltPunchingResistance is shown as the governing minimum. The explanation
        // list splits it into B_p,Rd and B_t,p,Rd.
        formulasBlock.NewEquation("\\mathrm{min \\{B_{p,Rd}, B_{t,p,Rd}\\}} = ",
          UnitConvert(dataTyped.BoltPunchingResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "F_t = ",
          UnitConvert(dataTyped.BoltTensionForce, forceConverter),
          Sign(forceConverter));
        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var pLConverter = new PLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();

          double designValue = 0.0;
          double fireResistanceDesignValue = 0.0;

          // Same split for punching. The stored BoltPunchingResistance is the min{B_p,Rd,
          // B_t,p,Rd} shown in the main equation, and the other value is rebuilt from r.
          if (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi <= 1)
          {
            designValue = dataTyped.BoltPunchingResistance / (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
            fireResistanceDesignValue = dataTyped.BoltPunchingResistance;
          }
          else
          {
            designValue = dataTyped.BoltPunchingResistance;
            fireResistanceDesignValue = dataTyped.BoltPunchingResistance * (dataTyped.kbTheta * dataTyped.GammaM2 / dataTyped.GammaMfi);
          }

          // The restated ambient formula keeps the 0.6 placeholder, so it matches the culture of
          // the other numbers.
          formulasBlock.AddNewExplanation(ReplaceCoeffs("B_{p,Rd} = \\frac{xxx \\space \\pi \\space d_m \\space t_p \\space f_u \\space}{ \\gamma_{M2}} = ", "xxx", 0.6), UnitConvert(designValue, forceConverter), Sign(forceConverter), CheckResultDetails.PunchResistance, false);
          formulasBlock.AddNewExplanation("d_m = ", UnitConvert(dataTyped.Dm_Bprd, pLConverter), Sign(pLConverter), CheckResultDetails.d_m, false);
          formulasBlock.AddNewExplanation("t_p = ", UnitConvert(dataTyped.Tp_Bprd, pLConverter), Sign(pLConverter), CheckResultDetails.Thickness, false);
          formulasBlock.AddNewExplanation("f_u = ", UnitConvert(dataTyped.Fu_Bprd, stressConverter), Sign(stressConverter), CheckResultDetails.f_u, false);
          formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(dataTyped.GammaM2, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          formulasBlock.AddNewExplanation("B_{t,p,Rd} = B_{p,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", UnitConvert(fireResistanceDesignValue, forceConverter), Sign(forceConverter), CheckResultDetails.PunchResistanceFire, false);
          formulasBlock.AddNewExplanation("k_{b \\theta} = ", UnitConvert(dataTyped.kbTheta, coeffConverter), Sign(coeffConverter), CheckResultDetails.kbTheta, false);
          formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", UnitConvert(dataTyped.GammaMfi, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactorFire, false);

          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Interaction of shear and tension for bolts, registered under Intrc_Utts for both ambient and
    /// fire design. It prints only the stored InteractionTensionShear.
    /// </summary>
    private static string Eq_Intrc_Utts(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        // CheckValueConverter is the converter this file uses for every utilisation value.
        // Resistances and stresses use their unit converters instead.
        var checksValueConverter = new CheckValueConverter();
        formulasBlock.NewHeader(CheckResultDetails.UtilTensionShear, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");

        // The tension term is divided by 1.4 times the tension resistance. Example: F_v,Ed/F_v,Rd
        // = 0.5 and F_t,Ed/F_t,Rd = 0.7 give 0.5 + 0.7/1.4 = 1.0. In fire design each resistance
        // is the min of the ambient and fire values.
        if (dataTyped.FireDesign)
        {
          formulasBlock.NewEquation(ReplaceCoeffs("U_{tts} = \\frac{F_{v,Ed}} {\\mathrm{min \\{F_{v,Rd}, F_{t,v,Rd}\\}}} + \\frac{F_{t,Ed}}{xxx \\space {\\mathrm{min \\{F_{t,Rd}, F_{t,t,Rd}\\}}}\\space} = ", "xxx", 1.4),
          UnitConvert(dataTyped.InteractionTensionShear, checksValueConverter),
          Sign(checksValueConverter));
        }
        else
        {
          formulasBlock.NewEquation(ReplaceCoeffs("U_{tts} = \\frac{F_{v,Ed}}{F_{v,Rd}} + \\frac{F_{t,Ed}}{xxx \\space F_{t,Rd}\\space} = ", "xxx", 1.4),
          UnitConvert(dataTyped.InteractionTensionShear, checksValueConverter),
          Sign(checksValueConverter));
        }
        // This check has no explanation list, so the explanation flag is ignored and a blank line
        // always closes the block.
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Slip-resistance block for preloaded bolts. It chooses between the plain and the
    /// tension-reduced F_s,Rd formula and lists the inputs k_s, n, μ, F_p,C, γ_M3 and F_t,Ed. It
    /// has no fire or horizontal tying variant.
    /// </summary>
    private static string Eq_Art391_FsRd(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();
      if (data != null)
      {
        // The shear force compared here is BoltShearForce or CriticalShearPreloaded, depending on
        // the tension test below.
        var forceConverter = new ForceConverter();
        var dataTyped = data as BoltCheckResData;
        // The relation follows UnityCheckShear, not a direct comparison of the forces printed
        // beside it.
        var sign = dataTyped.UnityCheckShear <= 1
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");
        formulasBlock.NewHeader(CheckResultDetails.ShearCheck, "EN 1993-1-8 3.9.1");
        // Tension below 0.0001 counts as none and shows the plain slip formula against
        // BoltShearForce. Above that, the 0.8·F_t,Ed preload reduction is shown and the compared
        // force is CriticalShearPreloaded.
        if (dataTyped.BoltTensionForce < 0.0001)
        {
          formulasBlock.NewEquation("F_{s,Rd} = \\frac{k_s \\space n \\space \\mu}{ \\gamma_{M3}} F_{p,C} = ",
          UnitConvert(dataTyped.BoltShearResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "V = ",
          UnitConvert(dataTyped.BoltShearForce, forceConverter),
          Sign(forceConverter));
        }
        else
        {
          // Example: k_s = 1, n = 1, μ = 0.5, F_p,C = 100 kN and γ_M3 = 1.25 give 40 kN with no
          // tension. With F_t,Ed = 25 kN, they give 0.5·(100 − 20)/1.25 = 32 kN.
          formulasBlock.NewEquation(ReplaceCoeffs("F_{s,Rd} = \\frac{k_s \\space n \\space \\mu (F_{p,C} - xxx F_{t,ED})}{ \\gamma_{M3}} = ", "xxx", 0.8),
          UnitConvert(dataTyped.BoltShearResistance, forceConverter),
          Sign(forceConverter),
          sign,
          "V = ",
          UnitConvert(dataTyped.CriticalShearPreloaded, forceConverter),
          Sign(forceConverter));
        }

        if (explanation)
        {

          var coeffConverter = new CoeffConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // k_s is set here for display, not read from the data: 1 for normal holes and 0.63 for
          // slotted ones. The number of friction surfaces is shown as a fixed 1.
          double k = 1;
          if (dataTyped.SlottedHole)
          {
            k = 0.63;
          }

          // 0.63 is formatted through the coefficient converter like any other value, so it
          // follows the culture.
          formulasBlock.AddNewExplanation("k_s = ", UnitConvert(k, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_s, false);
          // The number of surfaces is passed as literal text with no unit, so it skips the
          // converter.
          formulasBlock.AddNewExplanation("n = ", "1", string.Empty, CheckResultDetails.NumSurf, false);
          // μ is read from the Ny field.
          formulasBlock.AddNewExplanation("\\mu = ", UnitConvert(dataTyped.Ny, coeffConverter), Sign(coeffConverter), CheckResultDetails.SlipFact, false);
          formulasBlock.AddNewExplanation("F_{p,C} = ", UnitConvert(dataTyped.Fpc, forceConverter), Sign(forceConverter), CheckResultDetails.PreloadForce, false);
          formulasBlock.AddNewExplanation("\\gamma_{M3} = ", UnitConvert(dataTyped.GammaM3, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          // This row prints CriticalTensionPreloaded even when the tension is below 0.0001 and the
          // reduced formula is not shown. Its label comes from Properties.Resources.
          formulasBlock.AddNewExplanation("F_{t,Ed} = ", UnitConvert(dataTyped.CriticalTensionPreloaded, forceConverter), Sign(forceConverter), Properties.Resources.BoltTensionForce, false);

          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }
      return formulasBlock.GetFormulasBlock();
    }


    private static string Eq_Intrc_Utt(BaseCheckResData data, bool explanation)
    {
      // Anchors get the form with N_Rd,c. Everything else goes to the bolt form, which throws for
      // non-bolt data, including null.
      var dataTyped = data as BoltCheckResData;
      if (dataTyped != null && dataTyped.Anchor)
      {
        return Eq_Intrc_Utt_anchor(data, explanation);
      }
      else
      {
        return Eq_Intrc_Utt_bolt(data, explanation);
      }
    }


    private static string Eq_Intrc_Utt_anchor(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var checksValueConverter = new CheckValueConverter();

        // A null reference means the header prints no standard clause for the combined
        // utilisation.
        formulasBlock.NewHeader(CheckResultDetails.UtilTension, null);
        // Shows only the utilisation. The listed resistances are explained in their own blocks, so
        // the explanation flag is not used.
        formulasBlock.NewEquation("U_{tt} = \\frac{F_{t,Ed}}{\\min(F_{t,Rd};\\space B_{p,Rd}, N_{Rd,c})} = ", UnitConvert(dataTyped.UnityCheckTension, checksValueConverter), Sign(checksValueConverter));
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Bolt tension utilisation. Under fire design, the denominator lists both ambient and both
    /// fire resistances. Only the stored UnityCheckTension is printed, and the explanation flag is
    /// not used.
    /// </summary>
    private static string Eq_Intrc_Utt_bolt(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var checksValueConverter = new CheckValueConverter();

        formulasBlock.NewHeader(CheckResultDetails.UtilTension, null);
        // Example: F_t,Ed = 60 with F_t,Rd = 100 and B_p,Rd = 150 gives 60/100 = 0.6. The value
        // printed is still the stored one.
        if (dataTyped.FireDesign)
        {
          formulasBlock.NewEquation("U_{tt} = \\frac{F_{t,Ed}}{\\min(F_{t,Rd};\\space F_{t,t,Rd};\\space B_{p,Rd};\\space B_{t,p,Rd})} = ",
            UnitConvert(dataTyped.UnityCheckTension, checksValueConverter),
            Sign(checksValueConverter));
        }
        else
        {
          formulasBlock.NewEquation("U_{tt} = \\frac{F_{t,Ed}}{\\min(F_{t,Rd};\\space B_{p,Rd})} = ",
          UnitConvert(dataTyped.UnityCheckTension, checksValueConverter),
          Sign(checksValueConverter));
        }
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Slip-resistant shear utilisation, V_Ed over F_s,Rd. It has no fire or anchor variant. It
    /// reads UnityCheckShear, the same value that sets the relation in the slip block.
    /// </summary>
    private static string Eq_Intrc_Uts(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();
      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var checksValueConverter = new CheckValueConverter();
        formulasBlock.NewHeader(CheckResultDetails.UtilShear, null);
        // Example: V_Ed = 30 and F_s,Rd = 40 give 0.75.
        formulasBlock.NewEquation("U_{ts} = \\frac{V_{Ed}}{F_{s,Rd}} = ",
          UnitConvert(dataTyped.UnityCheckShear, checksValueConverter),
          Sign(checksValueConverter));
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Shear utilisation for bearing-type bolts and for anchors. Only the stored UnityCheckShear is
    /// printed, and the explanation flag is not used.
    /// </summary>
    private static string Eq_Intrc_Uts2(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();
      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var checksValueConverter = new CheckValueConverter();
        // Anchor shear utilisation takes the minimum over the bolt and the concrete shear
        // resistances. Bolts add the fire resistances when FireDesign is set.
        if (dataTyped.Anchor)
        {
          formulasBlock.NewHeader(CheckResultDetails.UtilShear, null);
          formulasBlock.NewEquation("U_{ts} = \\frac{V_{Ed}}{\\min(F_{v,Rd}; F_{b,Rd}; V_{Rd,s}; V_{Rd,cp}; V_{Rd,c})} = ",
            UnitConvert(dataTyped.UnityCheckShear, checksValueConverter),
            Sign(checksValueConverter));
          formulasBlock.NewBlankLine();
        }
        else
        {
          formulasBlock.NewHeader(CheckResultDetails.UtilShear, null);
          // FireDesign is read only for bolts. An anchor under fire design still gets the anchor
          // form above.
          if (dataTyped.FireDesign)
          {
            formulasBlock.NewEquation("U_{ts} = \\frac{V_{Ed}}{\\min(F_{v,Rd}; F_{t,v,Rd}; F_{b,Rd}; F_{t,b,Rd})} = ",
              UnitConvert(dataTyped.UnityCheckShear, checksValueConverter),
              Sign(checksValueConverter));
          }
          else
          {
            formulasBlock.NewEquation("U_{ts} = \\frac{V_{Ed}}{\\min(F_{v,Rd}; F_{b,Rd})} = ",
            UnitConvert(dataTyped.UnityCheckShear, checksValueConverter),
            Sign(checksValueConverter));
          }
          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Unlike the other renderers, this one does not throw on other data: anything that is not
    /// BoltCheckResData yields an empty block. The explanation list is printed whether or not
    /// explanation is set.
    /// </summary>
    private static string Eq_Nrdp(BaseCheckResData data, bool explanation)
    {
      // Pull-out block for anchors. It always writes the header, the equation and the input list
      // when the data is BoltCheckResData.
      var formulasBlock = new FormulasBlock();
      var boltCheckResData = data as BoltCheckResData;

      if (boltCheckResData != null)
      {
        var stressConverter = new StressConverter();
        var plldConverter = new PLLConverter();
        var coeffConverter = new CoeffConverter();
        var forceConverter = new ForceConverter();
        // k2 is chosen from the concrete state: 7.5 for cracked and 10.5 for uncracked concrete.
        // The text label beside it follows the same flag.
        var k2 = boltCheckResData.CrackedConcrete ? 7.5 : 10.5;
        var krackText = boltCheckResData.CrackedConcrete ? CheckResultDetails.CrackedConcrete : CheckResultDetails.UnCrackedConcrete;

        // The reference is fixed text, unlike the EN headers that add the localized word "Table".
        formulasBlock.NewHeader(CheckResultDetails.PullOutHeader, "FIB 58 - Cl. 19.1.1.3.");
        // Unlike the other renderers, which write the equation directly after the header, this
        // block adds a blank line first.
        formulasBlock.NewBlankLine();
        // Example: k2 = 7.5, A_h = 500 mm², f_ck = 25 MPa and γ_Mc = 1.8 give 7.5·500·25/1.8 ≈
        // 52.1 kN.
        formulasBlock.NewEquation("N_{Rd,p} = \\frac { k_{2} \\space A_{h} \\space f_{ck}} {\\gamma_{Mc}} = ", UnitConvert(boltCheckResData.PullOutResistance, forceConverter), Sign(forceConverter));

        formulasBlock.NewPlainHtml(CheckResultDetails.Where);
        formulasBlock.NewBlankLine();
        // k2 has no unit, so an empty string is passed in place of a unit sign.
        formulasBlock.AddNewExplanation("k_2 = ", UnitConvert(k2, coeffConverter), string.Empty, krackText, false);
        // The bearing area uses the area converter. The leading space inside the TeX label is
        // ignored by TeX.
        formulasBlock.AddNewExplanation(" A_{h} = ", UnitConvert(boltCheckResData.BearingAreaPullOut, plldConverter), Sign(plldConverter), CheckResultDetails.BearingArea, false);
        formulasBlock.AddNewExplanation("f_{ck} = ", UnitConvert(boltCheckResData.Fc, stressConverter), Sign(stressConverter), CheckResultDetails.fck, false);
        // γMc is shown as the product of the concrete factor and the installation factor. For
        // example, 1.5 and 1.2 show 1.8.
        formulasBlock.AddNewExplanation("\\gamma_{Mc} = ", UnitConvert(boltCheckResData.GammaC * boltCheckResData.GammaInstN, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
        formulasBlock.GetExplanations();
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Concrete cone breakout block for anchors. It prints N_Rk,c and then N_Rd,c =
    /// N_Rk,c/(γc·γinst). The inputs γc, γinst, the areas, N_Rk,c^0, the ψ factors and h_ef are
    /// listed when asked. It has no fire variant.
    /// </summary>
    private static string Eq_ETAG_5224_NRdc(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();
      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();

        // The ETAG reference is written in full, with no localized part.
        formulasBlock.NewHeader(CheckResultDetails.TensionBreakout, "ETAG 001 Annex C 5.2.2.4");
        // When the anchor stiffness condition fails, a warning is placed between the header and
        // the equations.
        if (!dataTyped.StiffnessAnchorOK)
        {
          formulasBlock.NewBlankLine();
          formulasBlock.NewPlainHtml(CheckResultDetails.StiffWarning);
          formulasBlock.NewBlankLine();
        }

        // The line break and tabs inside the TeX string are whitespace and do not show in the
        // rendered formula.
        formulasBlock.NewEquation("N_{Rk,c} = N_{Rk,c}^0 \\cdot \\frac{A_{c,N}}{ A_{c,N}^0} \\cdot\r\n\t\t\t\t\t\t\t\t\t\t\t" +
          "\\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} = ", UnitConvert(dataTyped.Nrkc0, forceConverter), Sign(forceConverter));
        // A verbatim string, so single backslashes reach TeX unchanged.
        formulasBlock.NewEquation(@"N_{Rd,c} = \frac {N_{Rk,c}} {\gamma_c \cdot \gamma_{inst}} = ",
          UnitConvert(dataTyped.ConeBreakoutResistance, forceConverter),
          Sign(forceConverter));
        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var plConverter = new PLConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // Example: γc = 1.5 and γinst = 1.2 give a divisor of 1.8, so N_Rk,c = 36 kN shows
          // N_Rd,c = 20 kN.
          formulasBlock.AddNewExplanation("\\gamma_c = ", UnitConvert(dataTyped.GammaC, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          formulasBlock.AddNewExplanation("\\gamma_{inst} = ", UnitConvert(dataTyped.GammaInstN, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          formulasBlock.AddNewExplanation("A_{c,N} = ", UnitConvert(dataTyped.Acn, plldConverter), Sign(plldConverter), CheckResultDetails.AcN, false);
          formulasBlock.AddNewExplanation("A_{c,N}^0 = ", UnitConvert(dataTyped.Ac0, plldConverter), Sign(plldConverter), CheckResultDetails.AcN0, false);
          formulasBlock.AddNewExplanation("N_{Rk,c}^0 = ", UnitConvert(dataTyped.N0rkc, forceConverter), Sign(forceConverter), CheckResultDetails.NRkc0, false);
          formulasBlock.AddNewExplanation("\\psi_{s,N} = ", UnitConvert(dataTyped.Psis, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiSN, false);
          // ψre,N and ψec,N are printed as a fixed 1, not taken from the data.
          formulasBlock.AddNewExplanation("\\psi_{re,N} = ", UnitConvert(1, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiReN, false);
          formulasBlock.AddNewExplanation("\\psi_{ec,N} = ", UnitConvert(1, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiEcN, false);
          // h_ef is listed even though it does not appear in either equation. It is a length and
          // uses PLConverter.
          formulasBlock.AddNewExplanation("h_{ef} = ", UnitConvert(dataTyped.Heff, plConverter), Sign(plConverter), CheckResultDetails.DG_hef, false);

          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Not registered in the dictionary. The NRdc renderer prints this equation together with
    /// N_Rd,c.
    /// </summary>
    [Obsolete]
    private static string Eq_ETAG_5224_NRkc(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      // The output is wrapped in a TexGenerator, which adds the NRdc warning after the formulas.
      var calcPresentation = new TexGenerator();
      var formulasBlock = new FormulasBlock();
      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        formulasBlock.NewEquation("N_{Rk,c} = N_{Rk,c}^0 \\cdot \\frac{A_{c,N}}{ A_{c,N}^0} \\cdot\r\n\t\t\t\t\t\t\t\t\t\t\t" +
          "\\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} = ", UnitConvert(dataTyped.Nrkc0, forceConverter), Sign(forceConverter));
        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          formulasBlock.AddNewExplanation("A_{c,N} = ", UnitConvert(dataTyped.Acn, plldConverter), Sign(plldConverter), CheckResultDetails.AcN, false);
          formulasBlock.AddNewExplanation("A_{c,N}^0 = ", UnitConvert(dataTyped.Ac0, plldConverter), Sign(plldConverter), CheckResultDetails.AcN0, false);
          formulasBlock.AddNewExplanation("N_{Rk,c}^0 = ", UnitConvert(dataTyped.N0rkc, forceConverter), Sign(forceConverter), CheckResultDetails.NRkc0, false);
          formulasBlock.AddNewExplanation("\\psi_{s,N} = ", UnitConvert(dataTyped.Psis, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiSN, false);
          formulasBlock.AddNewExplanation("\\psi_{re,N} = ", UnitConvert(1, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiReN, false);
          formulasBlock.AddNewExplanation("\\psi_{ec,N} = ", UnitConvert(1, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiEcN, false);
          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
          // The block reaches the TexGenerator only when explanation is true. Otherwise the
          // returned content comes from a TexGenerator with no descriptions added.
          calcPresentation.AddCalculationDescription(formulasBlock.GetFormulasBlock());

          calcPresentation.AddCalculationDescription(CheckResultDetails.NrdcWarn);
        }
      }

      return calcPresentation.GetHtmlContent();
    }


    /// <summary>
    /// Steel shear block for anchors. It prints V_Rd,s from BoltShearResistanceAnchor and then
    /// V_Rk,s in the grouted or plain form. The explanation rows follow the same Grouting choice.
    /// </summary>
    private static string Eq_ETAG_5232_Vrds(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();

        formulasBlock.NewHeader(CheckResultDetails.ShearCheck, "ETAG 001 Annex C 5.2.3.2");
        // Example: A_s = 157 mm² and f_uk = 800 MPa give V_Rk,s = 0.5·157·800 = 62.8 kN, and γ_MS
        // = 1.25 then gives 50.24 kN.
        formulasBlock.NewEquation(@"V_{Rd,s} = \frac{V_{Rk,s}}{\gamma_{MS}} = ", UnitConvert(dataTyped.BoltShearResistanceAnchor, forceConverter), Sign(forceConverter));
        // Grouted anchors use the bending form αM·M_Rk,s/l. Others use 0.5·As·fuk, with 0.5
        // written literally.
        if (dataTyped.Grouting)
        {
          formulasBlock.NewEquation(@"V_{Rk,s} = \frac {\alpha_M \cdot M_{Rk,s}}{l} = ", UnitConvert(dataTyped.Vrks, forceConverter), Sign(forceConverter));
        }
        else
        {
          formulasBlock.NewEquation(@"V_{Rk,s} = 0.5 \cdot A_s \cdot f_{uk} = ", UnitConvert(dataTyped.Vrks, forceConverter), Sign(forceConverter));
        }

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var stressConverter = new StressConverter();
          var bendMomentConverter = new BendMomentConverter();
          var plConverter = new PLConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // γ_MS is read from Vrks_gammaMs and is printed first in both forms.
          formulasBlock.AddNewExplanation("\\gamma_{MS} = ", UnitConvert(dataTyped.Vrks_gammaMs, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);
          if (dataTyped.Grouting)
          {
            // Example: α_M = 2, M_Rk,s = 0.5 kNm and l = 0.05 m give 2·0.5/0.05 = 20 kN. The
            // moment uses BendMomentConverter and the lever arm uses PLConverter.
            formulasBlock.AddNewExplanation("\\alpha_M = ", UnitConvert(dataTyped.Vrks_alfaM, coeffConverter), Sign(coeffConverter), CheckResultDetails.AlphaM, false);
            formulasBlock.AddNewExplanation("M_{Rk,s} = ", UnitConvert(dataTyped.Vrks_Mrks, bendMomentConverter), Sign(bendMomentConverter), CheckResultDetails.Mrks, false);
            formulasBlock.AddNewExplanation("l = ", UnitConvert(dataTyped.Vrks_l, plConverter), Sign(plConverter), CheckResultDetails.LeverArm, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("A_s = ", UnitConvert(dataTyped.Vrks_as, plldConverter), Sign(plldConverter), CheckResultDetails.As, false);
            formulasBlock.AddNewExplanation("f_{uk} = ", UnitConvert(dataTyped.Vrks_fuk, stressConverter), Sign(stressConverter), CheckResultDetails.fuk, false);
          }

          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Not registered in the dictionary. The Vrds renderer already prints V_Rk,s.
    /// </summary>
    [Obsolete]
    private static string Eq_ETAG_5232_Vrks(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var dataTyped = data as BoltCheckResData;

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var forceConverter = new ForceConverter();
        if (dataTyped.Grouting)
        {
          formulasBlock.NewEquation(@"V_{Rk,s} = \frac {\alpha_M \cdot M_{Rk,s}}{l} = ", UnitConvert(dataTyped.Vrks, forceConverter), Sign(forceConverter));
        }
        else
        {
          formulasBlock.NewEquation(@"V_{Rk,s} = 0,5 \cdot A_s \cdot f_{uk} = ", UnitConvert(dataTyped.Vrks, forceConverter), Sign(forceConverter));
        }

        if (explanation)
        {
          var stressConverter = new StressConverter();
          var coeffConverter = new CoeffConverter();
          var bendMomentConverter = new BendMomentConverter();
          var plConverter = new PLConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          if (dataTyped.Grouting)
          {
            formulasBlock.AddNewExplanation("\\alpha_M = ", UnitConvert(dataTyped.Vrks_alfaM, coeffConverter), Sign(coeffConverter), CheckResultDetails.AlphaM, false);
            formulasBlock.AddNewExplanation("M_{Rk,s} = ", UnitConvert(dataTyped.Vrks_Mrks, bendMomentConverter), Sign(bendMomentConverter), CheckResultDetails.Mrks, false);
            formulasBlock.AddNewExplanation("l = ", UnitConvert(dataTyped.Vrks_l, plConverter), Sign(plConverter), CheckResultDetails.LeverArm, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("A_s = ", UnitConvert(dataTyped.Vrks_as, plldConverter), Sign(plldConverter), CheckResultDetails.As, false);
            formulasBlock.AddNewExplanation("f_{uk} = ", UnitConvert(dataTyped.Vrks_fuk, stressConverter), Sign(stressConverter), CheckResultDetails.fuk, false);
          }
          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Pry-out block for anchors: V_Rd,cp over γ_MC, then V_Rk,cp = k·N_Rk,c, with N_Rk,c, k and
    /// γ_MC listed when asked.
    /// </summary>
    private static string Eq_ETAG_5233_Vrdcp(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var forceConverter = new ForceConverter();
      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;

        formulasBlock.NewHeader(CheckResultDetails.PryoutRes, "ETAG 001 Annex C 5.2.3.3");
        // Example: k = 2 and N_Rk,c = 30 kN give V_Rk,cp = 60 kN, and γ_MC = 1.5 gives V_Rd,cp =
        // 40 kN.
        formulasBlock.NewEquation(@"V_{Rd,cp} = \frac{V_{Rk,cp}}{\gamma_{MC}} = ", UnitConvert(dataTyped.ConcretePryOutfailureResistance, forceConverter), Sign(forceConverter));
        // V_Rk,cp is derived from N_Rk,c with the factor k. The N_Rk,c shown is Nrkc_cp, not the
        // breakout value of the tension block.
        formulasBlock.NewEquation(@"V_{Rk,cp} = k \cdot N_{Rk,c} = ", UnitConvert(dataTyped.vrkcp, forceConverter), Sign(forceConverter));

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // k is read from the Vrks_k field and γ_MC from Vrk_gammaMc, the same γ field the edge
          // failure block uses.
          formulasBlock.AddNewExplanation("N_{Rk,c} = ", UnitConvert(dataTyped.Nrkc_cp, forceConverter), Sign(forceConverter), CheckResultDetails.NRkc_cp, false);
          formulasBlock.AddNewExplanation("k = ", UnitConvert(dataTyped.Vrks_k, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_factor, false);
          formulasBlock.AddNewExplanation("\\gamma_{MC} = ", UnitConvert(dataTyped.Vrk_gammaMc, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);

          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Concrete edge failure block for anchors. It prints V_Rd,c = V_Rk,c/γ_MC and the product that
    /// forms V_Rk,c, then lists γ_MC, V_Rk,c^0, the two areas and the five ψ factors when asked.
    /// </summary>
    private static string Eq_ETAG_5234_Vrdc(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();


      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();

        formulasBlock.NewHeader(CheckResultDetails.EdgeFailRes, "ETAG 001 Annex C 5.2.3.4");
        formulasBlock.NewEquation(@"V_{Rd,c} = \frac{V_{Rk,c}}{\gamma_{MC}} = ",
          UnitConvert(dataTyped.ConcreteEdgeFailureResistance, forceConverter),
          Sign(forceConverter));
        // Each ψ factor multiplies the ratio of areas. With every ψ at 1, V_Rk,c^0 = 20 kN and
        // A_c,V/A_c,V^0 = 0.75 give 15 kN.
        formulasBlock.NewEquation("V_{Rk,c} = V_{Rk,c}^0 \\cdot \\frac{A_{c,V}}{A_{c,V}^0} \\cdot \\psi_{s,V} \\cdot\r\n\t\t\t\t\t\t\t\t\t\t\t" +
          "\\psi_{h,V} \\cdot \\psi_{\\alpha,V} \\cdot \\psi_{ec,V} \\cdot \\psi_{re,V} = ", UnitConvert(dataTyped.vrkc, forceConverter), Sign(forceConverter));

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var plConverter = new PLConverter();
          var plldConverter = new PLLConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // γ_MC comes first in the list, ahead of the inputs of V_Rk,c.
          formulasBlock.AddNewExplanation("\\gamma_{MC} = ", UnitConvert(dataTyped.Vrk_gammaMc, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);

          formulasBlock.AddNewExplanation("V_{Rk,c}^0 = ", UnitConvert(dataTyped.v0rkc, forceConverter), Sign(forceConverter), CheckResultDetails.VRkc0, false);
          formulasBlock.AddNewExplanation("A_{c,V} = ", UnitConvert(dataTyped.acv, plldConverter), Sign(plldConverter), CheckResultDetails.AcV, false);
          formulasBlock.AddNewExplanation("A_{c,V}^0 = ", UnitConvert(dataTyped.a0cv, plldConverter), Sign(plldConverter), CheckResultDetails.AcV0, false);
          formulasBlock.AddNewExplanation("\\psi_{s,V} = ", UnitConvert(dataTyped.psisv, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsisV, false);
          formulasBlock.AddNewExplanation("\\psi_{h,V} = ", UnitConvert(dataTyped.psihv, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsihV, false);
          formulasBlock.AddNewExplanation("\\psi_{\\alpha,V} = ", UnitConvert(dataTyped.psiav, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiAlpha, false);
          formulasBlock.AddNewExplanation("\\psi_{ec,V} = ", UnitConvert(dataTyped.psievc, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiecV, false);
          // ψre,V is printed as a fixed 1.
          formulasBlock.AddNewExplanation("\\psi_{re,V} = ", UnitConvert(1, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiReV, false);

          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Not registered in the dictionary. The Vrdc renderer prints the same V_Rk,c equation.
    /// </summary>
    [Obsolete]
    private static string Eq_ETAG_5234_Vrkc(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var forceConverter = new ForceConverter();
        formulasBlock.NewEquation("V_{Rk,c} = V_{Rk,c}^0 \\cdot \\frac{A_{c,V}}{A_{c,V}^0} \\cdot \\psi_{s,V} \\cdot\r\n\t\t\t\t\t\t\t\t\t\t\t" +
          "\\psi_{h,V} \\cdot \\psi_{\\alpha,V} \\cdot \\psi_{ec,V} \\cdot \\psi_{re,V} = ", UnitConvert(dataTyped.vrkc, forceConverter), Sign(forceConverter));

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          var plConverter = new PLConverter();
          var plldConverter = new PLLConverter();
          // This list starts with an extra blank line and ends with h_ef. The Vrdc list has
          // neither.
          formulasBlock.NewBlankLine();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          formulasBlock.AddNewExplanation("V_{Rk,c}^0 = ", UnitConvert(dataTyped.v0rkc, forceConverter), Sign(forceConverter), CheckResultDetails.VRkc0, false);
          formulasBlock.AddNewExplanation("A_{c,V} = ", UnitConvert(dataTyped.acv, plldConverter), Sign(plldConverter), CheckResultDetails.AcV, false);
          formulasBlock.AddNewExplanation("A_{c,V}^0 = ", UnitConvert(dataTyped.a0cv, plldConverter), Sign(plldConverter), CheckResultDetails.AcV0, false);
          formulasBlock.AddNewExplanation("\\psi_{s,V} = ", UnitConvert(dataTyped.psisv, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsisV, false);
          formulasBlock.AddNewExplanation("\\psi_{h,V} = ", UnitConvert(dataTyped.psihv, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsihV, false);
          formulasBlock.AddNewExplanation("\\psi_{\\alpha,V} = ", UnitConvert(dataTyped.psiav, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiAlpha, false);
          formulasBlock.AddNewExplanation("\\psi_{ec,V} = ", UnitConvert(dataTyped.psievc, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiecV, false);
          formulasBlock.AddNewExplanation("\\psi_{re,V} = ", UnitConvert(1, coeffConverter), Sign(coeffConverter), CheckResultDetails.PsiReV, false);
          formulasBlock.AddNewExplanation("h_{ef} = ", UnitConvert(dataTyped.Heff, plConverter), Sign(plConverter), CheckResultDetails.DG_hef, false);
          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Anchor interaction of tension and shear. It prints the stored InteractionTensionShearAnchor
    /// and, when asked, β_N, β_V and α.
    /// </summary>
    private static string Eq_ETAG_524_InteractUtts(BaseCheckResData data, bool explanation)
    {
      if (!(data is BoltCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BoltCheckResData;
        var checksConverter = new CheckValueConverter();
        formulasBlock.NewHeader(CheckResultDetails.UtilTensionShear, "ETAG 001 Annex C 5.2.4");
        // Example: βN = 0.6, βV = 0.5 and α = 1.5 give about 0.465 + 0.354 = 0.82.
        formulasBlock.NewEquation(@"U_{tts} = (\beta_N)^{\alpha} + (\beta_V)^{\alpha} = ", UnitConvert(dataTyped.InteractionTensionShearAnchor, checksConverter), Sign(checksConverter));

        if (explanation)
        {
          var coeffConverter = new CoeffConverter();
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();
          // Each ratio is raised to α. With α = 1 the check reduces to the plain sum β_N + β_V.
          formulasBlock.AddNewExplanation("\\beta_N = ", UnitConvert(dataTyped.Interaction_BetaN, coeffConverter), Sign(coeffConverter), CheckResultDetails.betaN, false);
          formulasBlock.AddNewExplanation("\\beta_V = ", UnitConvert(dataTyped.Interaction_BetaV, coeffConverter), Sign(coeffConverter), CheckResultDetails.betaV, false);
          formulasBlock.AddNewExplanation("\\alpha = ", UnitConvert(dataTyped.Interaction_Alfa, coeffConverter), Sign(coeffConverter), CheckResultDetails.Alpha_interaction, false);
          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Fillet weld block. It chooses the fire, horizontal tying or ambient header and equations.
    /// Each form prints two comparisons: the equivalent stress against σ_w,Rd and |σ⊥| against
    /// σ⊥,Rd. Butt welds return an empty string before anything is written.
    /// </summary>
    private static string Eq_Art4532_41(BaseCheckResData data, bool explanation)
    {
      if (!(data is WeldCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var stressConverter = new StressConverter();
        var weldCheckResData = data as WeldCheckResData;
        // Butt welds produce no block at all, not even a header. The empty string is returned
        // before any HTML is written.
        if (weldCheckResData.WeldType2 == WeldTypeCode.Butt)
        {
          return string.Empty;
        }

        // Fire design wins over horizontal tying for the header, as it does for the equations
        // below.
        if (weldCheckResData.FireDesign)
        {
          formulasBlock.NewHeader(CheckResultDetails.WeldCheck, "EN 1993-1-2 - D1");
        }
        else
        {
          formulasBlock.NewHeader(CheckResultDetails.WeldCheck, "EN 1993-1-8 4.5.3.2");
        }
        // Both relations come from stress/resistance ratios. A ratio of 1 or less prints ">=".
        var sign = weldCheckResData.MaxEquivalentStress / weldCheckResData.EquivalentStressResistance <= 1
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");

        // Example: σ⊥ = 180 and σ⊥,Rd = 259.2 give about 0.69 and print ">=".
        var signSigmaPerp = weldCheckResData.SigmaPerpendicular / weldCheckResData.SigmaPerpendicularResistance <= 1
          ? FormulasBlock.GetHTMLRel(">=")
          : FormulasBlock.GetHTMLRel("<");

        if (weldCheckResData.FireDesign)
        {
          // The acting equivalent stress is printed as its formula with the exponent 0.5 inserted
          // through ReplaceCoeffs, so the separator follows the culture.
          formulasBlock.NewEquation("\\mathrm{min \\{\\sigma_{w,Rd}, \\sigma_{t,w,Rd}\\}} = ",
            UnitConvert(weldCheckResData.EquivalentStressResistance, stressConverter),
            Sign(stressConverter),
            sign, // the relation has to be written manualy here because of the resistance mode
            ReplaceCoeffs("\\sigma_{w,Ed} = [\\sigma_{\\perp}^2 + 3 (\\tau_{\\perp}^2 + \\tau_{\\parallel}^2)]^{xxx} = ", "xxx", 0.5),
            UnitConvert(weldCheckResData.MaxEquivalentStress, stressConverter),
            Sign(stressConverter));
          formulasBlock.NewEquation(ReplaceCoeffs("\\mathrm{min \\{\\sigma_{\\perp,Rd}, \\sigma_{t,\\perp,Rd}\\}} = ", "xxx", 0.9),
            UnitConvert(weldCheckResData.SigmaPerpendicularResistance, stressConverter),
            Sign(stressConverter),
            signSigmaPerp, // the relation has to be written manualy here because of the resistance mode
            "|\\sigma_{\\perp}| =",
            UnitConvert(Math.Abs(weldCheckResData.SigmaPerpendicular), stressConverter),
            Sign(stressConverter));
        }
        else if (weldCheckResData.IsHorizontalTying)
        {
          formulasBlock.NewEquation("\\sigma_{w,Rd} = f_u / (\\beta_w \\gamma_{Mu}) = ", UnitConvert(weldCheckResData.EquivalentStressResistance, stressConverter), Sign(stressConverter),
            sign,
            ReplaceCoeffs("\\sigma_{w,Ed} = [\\sigma_{\\perp}^2 + 3 (\\tau_{\\perp}^2 + \\tau_{\\parallel}^2)]^{xxx} = ", "xxx", 0.5),
            UnitConvert(weldCheckResData.MaxEquivalentStress, stressConverter), Sign(stressConverter));
          // Example: f_u = 360 and γ_Mu = 1.25 give 0.9·360/1.25 = 259.2.
          formulasBlock.NewEquation(ReplaceCoeffs("\\sigma_{\\perp,Rd} = xxx\\space f_u\\space /\\space \\gamma_{Mu}\\space = ", "xxx", 0.9), UnitConvert(weldCheckResData.SigmaPerpendicularResistance, stressConverter), Sign(stressConverter),
            signSigmaPerp,
            "|\\sigma_{\\perp}| =",
            UnitConvert(Math.Abs(weldCheckResData.SigmaPerpendicular), stressConverter),
            Sign(stressConverter));
        }
        else
        {
          // Example: f_u = 360, β_w = 0.8 and γ_M2 = 1.25 give 360/(0.8·1.25) = 360 MPa.
          formulasBlock.NewEquation("\\sigma_{w,Rd} = f_u / (\\beta_w \\gamma_{M2}) = ", UnitConvert(weldCheckResData.EquivalentStressResistance, stressConverter), Sign(stressConverter),
            sign,
            ReplaceCoeffs("\\sigma_{w,Ed} = [\\sigma_{\\perp}^2 + 3 (\\tau_{\\perp}^2 + \\tau_{\\parallel}^2)]^{xxx} = ", "xxx", 0.5),
            UnitConvert(weldCheckResData.MaxEquivalentStress, stressConverter),
            Sign(stressConverter));
          // Only the magnitude of σ⊥ is printed, so tensile and compressive σ⊥ of equal size show
          // the same number.
          formulasBlock.NewEquation(ReplaceCoeffs("\\sigma_{\\perp,Rd} = xxx\\space f_u\\space /\\space \\gamma_{M2}\\space = ", "xxx", 0.9),
            UnitConvert(weldCheckResData.SigmaPerpendicularResistance, stressConverter),
            Sign(stressConverter),
            signSigmaPerp,
            "|\\sigma_{\\perp}| =",
            UnitConvert(Math.Abs(weldCheckResData.SigmaPerpendicular), stressConverter),
            Sign(stressConverter));
        }

        // The fire split below is computed for every weld explanation list, as in bearing. Its
        // values appear only in the FireDesign rows.
        if (explanation)
        {
          var coeffConverter = new CoeffConverter();

          // Four results, because the weld has two resistances and each is split into an ambient
          // and a fire value.
          double designValue = 0.0;
          double fireResistanceDesignValue = 0.0;
          double sigmaPerpDesignValue = 0.0;
          double fireResistanceSigmaPerpDesignValue = 0.0;

          // Both weld resistances (equivalent stress and σ⊥) are split with the same ratio, built
          // here from kwθ rather than kbθ. The results are printed only in the FireDesign branches
          // below. Example: r = 0.5 and a stored σ_w,Rd of 200 MPa show 400 MPa ambient and 200
          // MPa under fire.
          if (weldCheckResData.kwTheta * weldCheckResData.GammaM2 / weldCheckResData.GammaMfi <= 1)
          {
            designValue = weldCheckResData.EquivalentStressResistance / (weldCheckResData.kwTheta * weldCheckResData.GammaM2 / weldCheckResData.GammaMfi);
            fireResistanceDesignValue = weldCheckResData.EquivalentStressResistance;

            sigmaPerpDesignValue = weldCheckResData.SigmaPerpendicularResistance / (weldCheckResData.kwTheta * weldCheckResData.GammaM2 / weldCheckResData.GammaMfi);
            fireResistanceSigmaPerpDesignValue = weldCheckResData.SigmaPerpendicularResistance;
          }
          else
          {
            designValue = weldCheckResData.EquivalentStressResistance;
            fireResistanceDesignValue = weldCheckResData.EquivalentStressResistance * (weldCheckResData.kwTheta * weldCheckResData.GammaM2 / weldCheckResData.GammaMfi);

            sigmaPerpDesignValue = weldCheckResData.SigmaPerpendicularResistance;
            fireResistanceSigmaPerpDesignValue = weldCheckResData.SigmaPerpendicularResistance * (weldCheckResData.kwTheta * weldCheckResData.GammaM2 / weldCheckResData.GammaMfi);
          }

          // No blank line follows the heading here, unlike the other explanation lists.
          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          // Under fire the main equations show only the mins, so the ambient resistances are
          // restated here with their back-calculated values.
          if (weldCheckResData.FireDesign)
          {
            formulasBlock.AddNewExplanation("\\sigma_{w,Rd} = f_u / (\\beta_w \\gamma_{M2}) = ", UnitConvert(designValue, stressConverter), Sign(stressConverter), CheckResultDetails.WeldEquivalentStressResistance, false);
            formulasBlock.AddNewExplanation(ReplaceCoeffs("\\sigma_{\\perp,Rd} = xxx\\space f_u\\space /\\space \\gamma_{M2}\\space = ", "xxx", 0.9), UnitConvert(sigmaPerpDesignValue, stressConverter), Sign(stressConverter), CheckResultDetails.WeldSigmaPerpendicularResistance, false);
          }
          // f_u is MaterialFu, the value inside both σ_w,Rd and σ⊥,Rd.
          formulasBlock.AddNewExplanation("f_u = ", UnitConvert(weldCheckResData.MaterialFu, stressConverter), Sign(stressConverter), CheckResultDetails.f_u, false);
          formulasBlock.AddNewExplanation("\\beta_w = ", UnitConvert(weldCheckResData.BetaW, coeffConverter), Sign(coeffConverter), CheckResultDetails.betaW, false);
          // Horizontal tying labels the factor γMu. The printed value is still the GammaM2 field.
          if (weldCheckResData.IsHorizontalTying)
          {
            formulasBlock.AddNewExplanation("\\gamma_{Mu} = ", UnitConvert(weldCheckResData.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactorHt, false);
          }
          else
          {
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(weldCheckResData.GammaM2, coeffConverter), Sign(coeffConverter),
              CheckResultDetails.SafetyFactor, false);
          }

          if (weldCheckResData.FireDesign)
          {
            formulasBlock.AddNewExplanation("\\sigma_{t,w,Rd} = \\sigma_{w,Rd} \\space k_{w \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", UnitConvert(fireResistanceDesignValue, stressConverter), Sign(stressConverter), CheckResultDetails.WeldEquivalentStressResistanceFire, false);
            formulasBlock.AddNewExplanation("\\sigma_{t,\\perp,Rd} = \\sigma_{\\perp,Rd} \\space k_{w \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", UnitConvert(fireResistanceSigmaPerpDesignValue, stressConverter), Sign(stressConverter), CheckResultDetails.WeldSigmaPerpendicularResistanceFire, false);
            formulasBlock.AddNewExplanation("k_{w \\theta} = ", UnitConvert(weldCheckResData.kwTheta, coeffConverter), Sign(coeffConverter), CheckResultDetails.kwTheta, false);
            formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", UnitConvert(weldCheckResData.GammaMfi, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactorFire, false);
          }

          formulasBlock.GetExplanations();

          formulasBlock.NewBlankLine();
        }
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Weld utilisation block. Fillet welds print the stored UnityCheckStress as the larger of the
    /// two stress ratios. Butt welds return a fixed text, and the explanation flag is not used.
    /// </summary>
    private static string Eq_Intrc_Ut_Weld(BaseCheckResData data, bool explanation)
    {
      if (!(data is WeldCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as WeldCheckResData;
        var formatConverter = new CheckValueConverter();
        // Butt welds return a fixed text instead of a utilisation formula.
        if (dataTyped.WeldType2 == WeldTypeCode.Butt)
        {
          return CheckResultDetails.ButtEN;
        }
        // Returning the butt-weld text above skips FormulasBlock, so that result has no header and
        // no closing blank line.
        formulasBlock.NewHeader(CheckResultDetails.UtilStress, null);

        // Utilisation is the larger of the equivalent-stress ratio and the |σ⊥| ratio, with fire
        // mins in place of the resistances when FireDesign is set.
        if (dataTyped.FireDesign)
        {
          formulasBlock.NewEquation("U_t = \\max (\\frac{\\sigma_{w,Ed}}{\\mathrm{ min \\{\\sigma_{ w,Rd}, \\sigma_{ t,w,Rd}\\} }}\\space ;\\space \\frac{|\\sigma_{\\perp}|}{\\mathrm{ min \\{\\sigma_{ \\perp,Rd}, \\sigma_{ t,\\perp,Rd}\\} }}) = ", UnitConvert(dataTyped.UnityCheckStress, formatConverter), Sign(formatConverter));
        }
        else
        {
          // Example: σ_w,Ed = 300 and σ_w,Rd = 360 give 0.833, and |σ⊥| = 150 with σ⊥,Rd = 259.2
          // gives 0.579, so U_t is 0.833.
          formulasBlock.NewEquation("U_t = \\max (\\frac{\\sigma_{w,Ed}}{\\sigma_{w,Rd}}\\space ;\\space \\frac{|\\sigma_{\\perp}|}{\\sigma_{\\perp,Rd}}) = ", UnitConvert(dataTyped.UnityCheckStress, formatConverter), Sign(formatConverter));
        }
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Concrete block compression check under the base plate. It prints the average stress σ and
    /// the design bearing strength F_jd, then their inputs when asked. The utilisation is printed
    /// by Eq_Intrc_Ut_CrtBlock.
    /// </summary>
    private static string Eq_ConcreteBlock(BaseCheckResData data, bool explanation)
    {
      if (!(data is ConcreteBlockCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var stressConverter = new StressConverter();
        var dataTyped = data as ConcreteBlockCheckResData;

        // Example: N = 500 kN on A_eff = 0.04 m² gives σ = 12.5 MPa. α_cc = 1, β_j = 0.67, k_j =
        // 1.5, f_ck = 25 and γ_c = 1.5 give F_jd = 16.75 MPa.
        formulasBlock.NewHeader(CheckResultDetails.CrtBlockCompressionCheck, "EN 1993-1-8 6.2.5");
        // σ is the average stress on the effective area, σ = N/A_eff. Its utilisation against F_jd
        // is printed by the separate interaction block.
        formulasBlock.NewEquation("\\sigma = \\frac{N}{A_{eff}} = ",
          UnitConvert(dataTyped.AverageStress, stressConverter),
          Sign(stressConverter));
        // F_jd is a stress, so it uses the stress converter even though it is named like a force.
        formulasBlock.NewEquation("F_{jd} = \\alpha_{cc} \\beta_j k_j f_{ck} / \\gamma_c = ",
          UnitConvert(dataTyped.Fjd, stressConverter),
          Sign(stressConverter));

        if (explanation)
        {
          var plConverter = new PLLConverter();
          var coeffConverter = new CoeffConverter();
          var forceConverter = new ForceConverter();

          formulasBlock.NewPlainHtml(CheckResultDetails.Where);
          formulasBlock.NewBlankLine();

          // N is a force and keeps the force converter, even though the other rows in this list
          // are stresses and coefficients.
          formulasBlock.AddNewExplanation("N = ", UnitConvert(dataTyped.Nsd, forceConverter), Sign(forceConverter), CheckResultDetails.Nsd, false);
          // A_eff is an area, so it uses the area converter despite the variable name plConverter.
          formulasBlock.AddNewExplanation("A_{eff} = ", UnitConvert(dataTyped.Aeff, plConverter), Sign(plConverter), CheckResultDetails.Aeff, false);
          formulasBlock.AddNewExplanation("\\alpha_{cc} = ", UnitConvert(dataTyped.AlphaCC, coeffConverter), Sign(coeffConverter), Properties.Resources.AlphaCCTT, false);
          formulasBlock.AddNewExplanation("\\beta_j = ", UnitConvert(dataTyped.Betaj, coeffConverter), Sign(coeffConverter), Properties.Resources.JointFactorBeta, false);
          formulasBlock.AddNewExplanation("k_j = ", UnitConvert(dataTyped.Kj, coeffConverter), Sign(coeffConverter), CheckResultDetails.k_j, false);
          formulasBlock.AddNewExplanation("f_{ck} = ", UnitConvert(dataTyped.Fck, stressConverter), Sign(stressConverter), CheckResultDetails.fck, false);
          formulasBlock.AddNewExplanation("\\gamma_{c} = ", UnitConvert(dataTyped.GammaC, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);

          formulasBlock.GetExplanations();
          formulasBlock.NewBlankLine();
        }
      }
      return formulasBlock.GetFormulasBlock();
    }


    private static string Eq_Intrc_Ut_CrtBlock(BaseCheckResData data, bool explanation)
    {
      if (!(data is ConcreteBlockCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as ConcreteBlockCheckResData;
        var checksConverter = new CheckValueConverter();

        // Example: σ = 12.5 and F_jd = 16.75 give about 0.746.
        formulasBlock.NewHeader(CheckResultDetails.UtilStress, null);
        // Utilisation is σ divided by F_jd. Both are printed in the concrete block check.
        formulasBlock.NewEquation("U_t = \\frac{\\sigma}{F_{jd}} = ",
          UnitConvert(dataTyped.UnityCheckStress, checksConverter),
          Sign(checksConverter));
        formulasBlock.NewBlankLine();
      }

      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Base plate shear block. It chooses between friction only and a shear lug from
    /// ShearForceTransfer. Friction returns the plain block. The shear lug result is wrapped in a
    /// TexGenerator together with the data's Form text.
    /// </summary>
    private static string Eq_BasePlate(BaseCheckResData data, bool explanation)
    {
      if (!(data is BasePlateShearCheckResData))
      {
        throw new Exception("Argument have to be of type BoltCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var forceConverter = new ForceConverter();
        var dataTyped = data as BasePlateShearCheckResData;
        // Friction only: both directions share N·C_f. The data's x values are printed as the y
        // direction and its y values as the z direction.
        if (dataTyped.ShearForceTransfer == ShearForceTransferConfig.FrictionOnly)
        {
          // The friction header cites EN 1993-1-8 and the shear lug header cites EN 1993-1-1.
          formulasBlock.NewHeader(CheckResultDetails.BaseShearCheck, "EN 1993-1-8 - 6.2.2");
          // Vrdx is printed as V_Rd,y. The same x→y and y→z mapping holds for Avx and Avy in the
          // shear lug branch.
          formulasBlock.NewEquation("V_{Rd,y} = N C_f = ",
          UnitConvert(dataTyped.Vrdx, forceConverter),
          Sign(forceConverter));
          // Example: N = 200 kN and C_f = 0.2 give 40 kN. Both directions print their own stored
          // values, Vrdx and Vrdy.
          formulasBlock.NewEquation("V_{Rd,z} = N C_f = ",
              UnitConvert(dataTyped.Vrdy, forceConverter),
              Sign(forceConverter));
          if (explanation)
          {
            var coeffConverter = new CoeffConverter();
            formulasBlock.NewPlainHtml(CheckResultDetails.Where);
            formulasBlock.NewBlankLine();
            // N is read from Nsd, the same name the concrete block uses for its compressive force.
            formulasBlock.AddNewExplanation("N = ", UnitConvert(dataTyped.Nsd, forceConverter), Sign(forceConverter), CheckResultDetails.Nsd, false);
            formulasBlock.AddNewExplanation("C_f = ", UnitConvert(dataTyped.FrictionCoefficient, coeffConverter), Sign(coeffConverter), CheckResultDetails.FrictCoeff, false);

            formulasBlock.GetExplanations();

            formulasBlock.NewBlankLine();
          }
        }
        else
        {
          // Every branch other than FrictionOnly is shown as a shear lug.
          formulasBlock.NewHeader(CheckResultDetails.ShearLugCheck, "EN 1993-1-1 - 6.2.6");
          // The exponent 0.5 in 3^0.5 goes through ReplaceCoeffs so its separator follows the
          // culture.
          formulasBlock.NewEquation(ReplaceCoeffs("V_{Rd,y} = A_{vy} \\frac {f_y}{3^{xxx} \\gamma_{M0}} = ", "xxx", 0.5), UnitConvert(dataTyped.Vrdx, forceConverter), Sign(forceConverter));
          // Example: A_vz = 1000 mm², f_y = 235 MPa and γ_M0 = 1 give 1000·235/(1.732·1) ≈ 135.7
          // kN.
          formulasBlock.NewEquation(ReplaceCoeffs("V_{Rd,z} = A_{vz} \\frac {f_y}{3^{xxx} \\gamma_{M0}} = ", "xxx", 0.5), UnitConvert(dataTyped.Vrdy, forceConverter), Sign(forceConverter));

          if (explanation)
          {
            var coeffConverter = new CoeffConverter();
            var stressConverter = new StressConverter();
            var cldConverter = new PLLConverter();
            formulasBlock.NewPlainHtml(CheckResultDetails.Where);
            formulasBlock.NewBlankLine();
            formulasBlock.AddNewExplanation("A_{vy} = ", UnitConvert(dataTyped.Avx, cldConverter), Sign(cldConverter), CheckResultDetails.Avy, false);
            formulasBlock.AddNewExplanation("A_{vz} = ", UnitConvert(dataTyped.Avy, cldConverter), Sign(cldConverter), CheckResultDetails.Avz, false);
            formulasBlock.AddNewExplanation("f_y = ", UnitConvert(dataTyped.Fy, stressConverter), Sign(stressConverter), CheckResultDetails.fy, false);
            // γ_M0 is read from the GammM0 field.
            formulasBlock.AddNewExplanation("\\gamma_{M0} = ", UnitConvert(dataTyped.GammM0, coeffConverter), Sign(coeffConverter), CheckResultDetails.SafetyFactor, false);

            formulasBlock.GetExplanations();

            formulasBlock.NewBlankLine();
          }
          // The shear lug result is wrapped with the data's own Form text appended. This branch
          // returns a TexGenerator page, while the friction branch returns the plain block.
          var formsForMathJax = new TexGenerator();
          formsForMathJax.AddCalculationDescription(formulasBlock.GetFormulasBlock());
          // Form belongs to the base result type and holds extra TeX produced by the calculation.
          // It is appended after the formula block.
          formsForMathJax.AddCalculationDescription(dataTyped.Form);
          return formsForMathJax.GetHtmlContent();
        }
      }
      // Only the friction branch reaches this line, because the shear lug branch has already
      // returned.
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Base plate shear utilisation, printed from the stored UnityCheck. The formula text follows
    /// the same FrictionOnly choice as Eq_BasePlate, and the explanation flag is not used.
    /// </summary>
    private static string Eq_Intrc_Ut_BasePlate(BaseCheckResData data, bool explanation)
    {
      if (!(data is BasePlateShearCheckResData))
      {
        throw new Exception("Argument have to be of type BasePlateShearCheckResData");
      }

      var formulasBlock = new FormulasBlock();

      if (data != null)
      {
        var dataTyped = data as BasePlateShearCheckResData;
        var checksValueConverter = new CheckValueConverter();
        formulasBlock.NewHeader(CheckResultDetails.UtilShear, null);
        // Friction only uses the resultant of the two shear components against each direction's
        // resistance. Example: Vy = 3 and Vz = 4 give 5, divided by V_Rd,y and by V_Rd,z, and the
        // larger ratio is taken. The shear lug form also checks V against V_cRd.
        if (dataTyped.ShearForceTransfer == ShearForceTransferConfig.FrictionOnly)
        {
          // Example: Vy = 3 and Vz = 4 give a resultant of 5, so V_Rd,y = 10 and V_Rd,z = 8 give
          // max(0.5, 0.625) = 0.625.
          formulasBlock.NewEquation("U_t = \\max (\\frac{\\sqrt[2]{Vy^2+Vz^2}} {V_{Rd,y}}, \\frac{\\sqrt[2]{Vy^2+Vz^2}}{V_{Rd,z}}) = ", UnitConvert(dataTyped.UnityCheck, checksValueConverter), Sign(checksValueConverter));
        }
        else
        {
          // The shear lug form takes the larger of the two direction ratios and the V/V_cRd ratio.
          formulasBlock.NewEquation("U_t = \\max (\\frac{V_y}{V_{Rd,y}}, \\frac{V_z}{V_{Rd,z}}, \\frac{V}{V_{cRd}}) = ", UnitConvert(dataTyped.UnityCheck, checksValueConverter), Sign(checksValueConverter));
        }
        formulasBlock.NewBlankLine();
      }
      return formulasBlock.GetFormulasBlock();
    }


    /// <summary>
    /// Formats a raw value with the given converter and the culture of the UI dispatcher thread.
    /// The report then formats numbers like the UI even when built on another thread. It needs a
    /// running WPF Application, because Application.Current is read here.
    /// </summary>
    private static string UnitConvert(double value, IValueConverter unitConverter)
    {
      // The null parameter separates this call from Sign, which passes "htmlSign" to the same
      // converter to get the unit label instead of the number.
      return unitConverter.Convert(value, typeof(string), null, Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
    }


    /// <summary>
    /// Asks the converter for its unit label by passing "htmlSign" as the parameter. The value 1.0
    /// only serves as a carrier. A converter that answers "-" has no unit, and it is turned into an
    /// empty string so dimensionless values print bare.
    /// </summary>
    private static string Sign(IValueConverter unitConverter)
    {
      // Uses the same target type and culture as UnitConvert, so a unit label that depends on
      // culture follows the dispatcher culture too.
      string sign = unitConverter.Convert(1.0, typeof(string), "htmlSign", Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
      // The literal "-" is the converter's answer for a quantity without a unit.
      if (sign == "-")
      {
        // An empty label lets callers append the sign without a special case for unitless values.
        sign = "";
      }
      return sign;
    }
  }
}

using System;
using System.Linq;
using System.Text;

namespace PrideZa.ReportTools
{
	public enum EquationPart
	{
		Header,
		Body,
		PlainHtml,
		CData
	}
	
	/// <summary>
	/// Collects report HTML in call order inside one "formulas-sec" div, opened by the constructor
	/// and closed by GetFormulasBlock.
	/// </summary>
	public class FormulasBlock
	{
		#region variables

		private string listOfExplanations { get; set; } = null;

		private StringBuilder strBuild { get; set; } = null;

		#endregion variables

		public FormulasBlock()
		{
			strBuild = new StringBuilder();
			strBuild.AppendLine("<div class=\"formulas-sec\">");
		}

		#region string builder

		/// <summary>
		/// Appends the closing div each time it is called, so call it once, after all content.
		/// </summary>
		public string GetFormulasBlock()
        {
            strBuild.AppendLine("</div>");
            return strBuild.ToString();
        }

        /// <summary>
        /// Method which adds title to the formulas
        /// </summary>
        /// <param name="title">Title which is added</param>
        /// <param name="reference">Reference of the title /option/</param>
        public void NewHeader(string title, string reference = null)
		{
			this.NewPlainHtml(title, false, EquationPart.Header, "span");

			if (!string.IsNullOrEmpty(reference))
			{
				// The reference goes in its own span with an empty class, so it does not take the
				// header style.
				this.NewPlainHtml((" (" + reference + ")"), false, EquationPart.Body, "span");
			}
		}

		/// <summary>
		/// Creates all parts of equation and creates equation row in table
		/// </summary>
		/// <param name="calcExpression">shortcut of value of equation in verification part of equation (Expression, example: sigma_normal)</param>
		/// <param name="calcValue">value of equation value (Value, example: 0.3)</param>
		/// <param name="calcValueUnit">Unit of equation value (Unit, example: MPa)</param>
		/// <param name="relation">Relation between left and right side of equation (Relation, Example for value: <=)</param>
		/// <param name="restExpression">shortcut of value of equation in second part of equation (Expression, example: N_Rd)</param>
		/// <param name="restValue">value in second part of equation value (Value, example: 400)</param>
		/// <param name="restValueUnit">Unit of second part equation value (Unit, example: MPa)</param>
		public void NewEquation(string calcExpression, string calcValue, string calcValueUnit, string relation, string restExpression, string restValue, string restValueUnit)
		{
			string mainStr = CellWrapper(KaTeX(calcExpression), "formula-text div-inline");

			// Null parts are left out entirely, so the row has fewer cells and does not keep
			// column alignment with other equations.
			if (calcValue != null)
			{
				mainStr += CellWrapper(calcValue + " ");
			}

			if (calcValueUnit != null)
			{
				mainStr += CellWrapper(calcValueUnit);
			}

			// The relation is written as given, so text such as "<=" should go through GetHTMLRel
			// first.
			mainStr += CellWrapper(relation);

			if (restExpression != null)
			{
				mainStr += CellWrapper(KaTeX(restExpression), "formula-text div-inline");
			}

			// Unlike the other parts, restValue is always given a cell; a null value yields a cell
			// holding a single space.
			mainStr += CellWrapper(restValue + " ");

			if (restValueUnit != null)
			{
				mainStr += CellWrapper(restValueUnit);
			}

			this.strBuild.AppendLine(TableWrapper(RowWrapper(mainStr), "formula formula-table nogrid formula-main"));
		}

		/// <summary>
		/// Method creates row in table, which is result of verification
		/// </summary>
		/// <param name="calcExpression">shortcut of value of equation in verification part of equation (Expression, example: sigma_normal)</param>
		/// <param name="calcValue">value of equation value (Value, example: 0.4)</param>
		/// <param name="calcValueUnit">Unit of equation value (Unit, example: MPa)</param>
		public void NewEquation(string calcExpression, string calcValue, string calcValueUnit)
		{
			string mainStr = CellWrapper(KaTeX(calcExpression), "formula-text div-inline");

			if (calcValue != null)
			{
				mainStr += CellWrapper(calcValue + " ");
			}

			if (calcValueUnit != null)
			{
				mainStr += CellWrapper(calcValueUnit);
			}

			this.strBuild.AppendLine(TableWrapper(RowWrapper(mainStr), "formula formula-table nogrid formula-main"));
		}

		/// <summary>
		/// Method creates row in table, which is result of verification
		/// </summary>
		/// <param name="calcExpression">shortcut of value of equation in verification part of equation (Expression, example: sigma_normal)</param>
		public void NewEquation(string calcExpression)
		{
			string mainStr = CellWrapper(KaTeX(calcExpression), "formula-text div-inline");

			this.strBuild.AppendLine(TableWrapper(RowWrapper(mainStr), "formula formula-table nogrid formula-main"));
		}

		/// <summary>
		/// Creates row of list of explanations
		/// </summary>
		/// <param name="calcExpression">shortcut of value of equation in verification part of equation (Expression, example: sigma_normal)</param>
		/// <param name="calcValue">Borders the variable in explanation (Expression, example: 0.3)</param>
		/// <param name="calcValueUnit">Equation value (Value, example: 0.3)</param>
		/// <param name="explanation">Explanation of the value (example: tension stress)</param>
		/// <param name="alignTop">Changes bottom aligning to top aligning. Use when you utilize table of contents in the row of explanations (it means when overlains>1) </param>
		public void AddNewExplanation(string calcExpression, string calcValue, string calcValueUnit, string explanation, bool alignTop = false, bool display = true)
		{
			// When explanation is not displayed
			if (!display)
				return;

			if (alignTop)
			{
				// alignTop splits the explanation at its first list so that the list can be
				// indented on its own row.
				string indentString = "<ul>";
				int indentPosition = explanation.IndexOf(indentString);

				// First part of the string - for all cells
				string mainStr_1 = explanation.Substring(0, indentPosition); ;

				// Second part of the string - indent
				string mainStr_2 = explanation.Substring(indentPosition);
				// Index 3 is just after "<ul", so "<ul>..." becomes "<ul
				// style='padding-left:80px;'>...".
				mainStr_2 = mainStr_2.Insert(3, " style='padding-left:80px;'");

				// Merging the first part of explanation
				string mainStr = CellWrapper(KaTeX(calcExpression) + "<span style='align-self:center;'>" + calcValue + " " + calcValueUnit + "</span>", "formula-text displayflex") + CellWrapper(" &#8211; " + mainStr_1);

				// Putting it into a tow and cells
				string mainStrFinal =
				"<tr style='display:table-row-group;'>" +
					mainStr +
				"</tr>" + RowWrapper("<td colspan='2'>" + mainStr_2 + "</td>");
				// Rows only accumulate here and reach the output when GetExplanations is called.
				listOfExplanations += mainStrFinal;
			}

			else
			{
				string mainStr = CellWrapper(KaTeX(calcExpression) + "<span style='align-self:center;'>" + calcValue + " " + calcValueUnit + "</span>", "formula-text displayflex")
				+ CellWrapper(" &#8211; " + explanation);

				string mainStrFinal = "<tr style='display:table-row-group;'>" + mainStr + "</tr>";
				listOfExplanations += mainStrFinal;
			}
		}

		/// <summary>
		/// Get a new explanation in string. Useful when writing explanations into boxes.</summary>
		/// <param name="expression">Expression</param>
		/// <param name="value">Value</param>
		/// <param name="unit">Unit of value</param>
		/// <param name="explanation">Explanation</param>
		/// <param name="whereStr">Where string</param>
		/// <param name="unitsSpacing">Space between value and units</param>
		/// <param name="display">Display or not</param>
		public static string GetNewExplanation(string expression, string value, string unit, string explanation,
			string whereStr = null, string unitsSpacing = " ", bool display = true)
		{
			// Hidden explanations return an empty string, so they can be concatenated without
			// checks.
			if (!display)
				return string.Empty;

			string mainStr = KaTeX(expression, "formula-text div-inline");
			mainStr += value + unitsSpacing + unit + " &#8211; " + explanation;
			if (whereStr != null)
				mainStr += ", " + whereStr;

			// Returns a list item only; the caller wraps the items with UlWrapper.
			return LiWrapper(mainStr);
		}


		/// <summary>
		/// Get a new constrained explanation in string. Useful for values in specific range
		/// </summary>
		/// <param name="expression1">Expression 1</param>
		/// <param name="value">Value</param>
		/// <param name="unit">Unit of value</param>
		/// <param name="expression2">Epxression 2</param>
		/// <param name="explanation">Explanation</param>
		/// <param name="whereStr">Where string</param>
		/// <param name="unitsSpacing">Space between value and units</param>
		public static string GetNewConstrainedExplanation(string expression1, string value, string unit, string expression2, string explanation,
			string whereStr = null, string unitsSpacing = " ")
		{

			string mainStr = KaTeX(expression1, "formula-text div-inline");
			// The value sits between two formulas, giving a range such as a lower bound, value,
			// upper bound.
			mainStr += value + unitsSpacing + unit + KaTeX(expression2, "formula-text div-inline");
			mainStr += " &#8211; " + explanation;
			if (whereStr != null)
				mainStr += ", " + whereStr;

			return LiWrapper(mainStr);
		}


		/// <summary>
		/// Gets a new formula.
		/// </summary>
		/// <param name="expression">Expression</param>
		/// <param name="whereStr">Where string</param>
		public static string GetNewFormula(string expression, string whereStr = null)
		{
			// whereStr is added after a comma only when given.
			if (whereStr == null)
				return LiWrapper(KaTeX(expression, "formula-text div-inline"));

			return LiWrapper(KaTeX(expression, "formula-text div-inline") + ", " + whereStr);
		}


		/// <summary>
		/// Method prints all explanations in one table row
		/// </summary>
		public void GetExplanations()
		{
			// listOfExplanations is not cleared, so a second call writes the earlier rows again.
			// With no explanations added, TableWrapper returns an empty string and only an empty
			// line is appended.
			strBuild.AppendLine(TableWrapper(listOfExplanations, "formula-table nogrid"));
		}

		/// <summary>
		/// Creates plain html string
		/// </summary>
		/// <param name="inputStr">Input string</param>
		/// <param name="breakLine">True if breakline should be added before the string</param>
		/// <param name="equationPart">Part of the equation</param>
		/// <param name="wrapper">Wrapper tag</param>
		public void NewPlainHtml(string inputStr, bool breakLine = false, EquationPart equationPart = EquationPart.PlainHtml, string wrapper = "span")
		{
			string classStyle = "";

			// Breakline
			string breaklineStyle = breakLine ? "<br />" : string.Empty;

			// Matched without regard to case and ahead of equationPart, so "Where:" is always
			// indented, even as a header. A null inputStr throws here.
			if (inputStr.Equals("Where:", StringComparison.InvariantCultureIgnoreCase))
				classStyle = "indent";

			else if (equationPart == EquationPart.Header)
				classStyle = "formula-header";

			else if (equationPart == EquationPart.PlainHtml)
				classStyle = "text-italic";

			else if (equationPart == EquationPart.Body)
				classStyle = string.Empty;

			strBuild.AppendLine(string.Format("<{2} class=\"{0}\">{1}</{2}>", classStyle, breaklineStyle+inputStr, wrapper));
		}

		/// <summary>
		/// Creates a new part of sentence with two plain strings and two equations with KaTeX 
		/// </summary>
		/// <param name="inputStr">Normal string (from start of the sentence), can be null if you don't need alone string</param>
		/// <param name="calcExpression">shortcut of value of equation in verification part of equation (Expression, example: sigma_normal)</param>
		/// <param name="calcValue">value of equation value (Value, example: 0.3)</param>
		/// <param name="calcValueUnit">Unit of equation value (Unit, example: MPa)</param>
		/// <param name="inputStr2">Normal string (to the middle of the sentence), can be null if you don't need alone string</param>
		/// <param name="calcExpression2">shortcut of value of equation in verification part of equation (Expression, example: sigma_normal)</param>
		/// <param name="calcValue2">value of equation value (Value, example: 0.3)</param>
		/// <param name="calcValueUnit2">Unit of equation value (Unit, example: MPa)</param>
		public void NewSentenceWith2Equations
				 (string inputStr, string calcExpression, string calcValue, string calcValueUnit, string inputStr2, string calcExpression2, string calcValue2, string calcValueUnit2)
		{

			string mainStr = string.Empty;
			// A null inputStr still leaves a leading space.
			mainStr = inputStr + " ";
			if (calcExpression != null)
			{
				mainStr += KaTeX(calcExpression);
			}
			if (calcValue != null)
			{
				mainStr += calcValue + " ";
			}
			if (calcValueUnit != null)
			{

				mainStr += calcValueUnit;
			}
			if (inputStr2 != null)
			{
				mainStr += inputStr2 + " ";
			}

			if (calcExpression2 != null)
			{
				mainStr += KaTeX(calcExpression2);
			}
			if (calcValue2 != null)
			{
				mainStr += calcValue2 + " ";
			}
			// The sentence always ends with a period, attached to the second unit when one is
			// given.
			if (calcValueUnit2 != null)
			{

				mainStr += calcValueUnit2 + ".";
			}
			else
				mainStr += ".";

			this.strBuild.AppendLine(TableWrapper(RowWrapper(mainStr), "formula formula-table nogrid formula-main"));
		}

		public static string KaTeX(string inputStr, string spanClass = "")
		{
			// With the default class the markup is returned bare, so callers can place it in their
			// own cell or span.
			if (spanClass == "")
				return "\\(" + inputStr + "\\space \\)";
			return "<div class='" + spanClass + "'> \\(" + inputStr + "\\space \\) </div>";
		}
		#endregion string builder

		#region wrappers

		/// <summary>
		/// Wrapper to table. Makes html table element
		/// </summary>
		/// <param name="inputStr">Content for wrapping</param>
		/// <param name="style">Style of the table</param>
		/// <returns></returns>
		private static string TableWrapper(string inputStr, string style = null)
		{
			// Empty content produces no table at all rather than an empty table element.
			if (!string.IsNullOrEmpty(inputStr))
			{
				if (!string.IsNullOrEmpty(style))
				{
					return string.Format("<table class=\"{0}\">{1}</table>", style, inputStr);
				}
				else
				{
					// Without a style the plain formula table classes are used.
					return "<table class='formula-table nogrid'>" + inputStr + "</table>";
				}
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Wrapper to row. Makes html table row element
		/// </summary>
		/// <param name="inputStr">Content for wrapping</param>
		/// <param name="style">Style of the table row</param>
		/// <returns></returns>
		private static string RowWrapper(string inputStr, string style = null)
		{
			return "<tr>" + inputStr + "</tr>";
		}

		/// <summary>
		/// Wrapper to cell. Makes html table cell element
		/// </summary>
		/// <param name="inputStr">Content for wrapping</param>
		/// <param name="style">Style of the table cell</param>
		/// <returns></returns>
		private static string CellWrapper(string inputStr, string style = null)
		{
			// A null or empty style gives a bare cell.
			if (!string.IsNullOrEmpty(style))
			{
				return string.Format("<td class=\"{0}\">{1}</td>", style, inputStr);
			}
			else
				return "<td>" + inputStr + "</td>";
		}

		/// <summary>
		/// Wrapper to div. Makes html div element
		/// </summary>
		/// <param name="inputStr">Content for wrapping</param>
		/// <param name="style">Style of the div</param>
		/// <returns></returns>
		private static string DivWrapper(string inputStr, string style = null)
		{
			if (!string.IsNullOrEmpty(style))
			{
				return string.Format("<div class=\"{0}\">{1}</div>", style, inputStr);
			}
			else
				return "<div>" + inputStr + "</div>";
		}

		/// <summary>
		/// Inserts blank line to formulas block
		/// </summary>
		/// <param name="numberOfLineBreaks">Number of line breaks to be inserted</param>
		public void NewBlankLine(int numberOfLineBreaks = 1)
        {
            // Zero or negative counts add nothing.
            for (int i = 0; i < numberOfLineBreaks; i++)
                NewPlainHtml("<br />", false, EquationPart.PlainHtml, "span");
        }

		/// <summary>
		/// Puts some kind of string to ul element
		/// </summary>
		/// <param name="inputStr">Input string to be wrapped</param>
		/// <returns></returns>
		public static string UlWrapper(string inputStr)
		{
			return "<ul>" + inputStr + "</ul>";
		}

		/// <summary>
		/// Wraps string to li
		/// </summary>
		/// <param name="inputStr">Input string to be wrapped</param>
		/// <returns>li wrapped string</returns>
		public static string LiWrapper(string inputStr)
		{
			return "<li>" + inputStr + "</li>";
		}

		private static void BracketsWrapper(ref string inputStr)
		{
			StringInsertion(ref inputStr, '(', "\\left");
			StringInsertion(ref inputStr, ')', "\\right");
		}

		/// <summary>
		/// Inserts string to the input before the matching char
		/// </summary>
		/// <param name="inputStr">Input string</param>
		/// <param name="character">Character, which determines where the string will be inserted</param>
		/// <param name="insertStr">String, which will be inserted</param>
		private static void StringInsertion(ref string inputStr, char character, string insertStr)
		{
			int position;
			// After an insert the matched character sits insertStr.Length further on, and the
			// search restarts one past it so the same character is not matched again. With
			// "\left", "(a)" becomes "\left(a)" and the next search starts at index 6.
			for (position = inputStr.IndexOf(character); position > -1; position += insertStr.Length, position = inputStr.IndexOf(character, position + 1))
			{
				inputStr = inputStr.Insert(position, insertStr);
			}
		}
		#endregion wrappers

		/// <summary>
		/// Given a relation as a string, converts it into its corresponding HTML unicode
		/// </summary>
		/// <param name="relation">Relation in cs string format</param>
		/// <returns>HTML string</returns>
		public static string GetHTMLRel(string relation)
		{
			switch (relation)
			{
				case "<=":
					return "&#8804;";
				case ">=":
					return "&#8805;";
				case "<":
					return "&#60;";
				case ">":
					return "&#62;";
				// Relations other than the four listed, "=" among them, give an empty string.
				default:
					return "";
			}
		}

		public void ReplaceSubstring(string substring, string newSubstring)
		{
			// Acts on everything built so far, including the opening div, but not on explanations
			// still waiting for GetExplanations.
			this.strBuild.Replace(substring, newSubstring);
		}
    }
}

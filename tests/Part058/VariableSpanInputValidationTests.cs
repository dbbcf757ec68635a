using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    /// <summary>
    /// The input check the variable-span screen runs before it calculates (VariableSpanDataTools.Validate,
    /// whose result the screen turns into its validation message instead of starting the controller).
    /// </summary>
    public class VariableSpanInputValidationTests
    {
        private static VariableSpanData Data(params double[] lengths) => new VariableSpanData
        {
            NumberOfBays = lengths.Length,
            Bays = lengths.Select((l, i) => i == 0 ? new VariableSpanFirst { Length = l }
                : i == lengths.Length - 1 ? new VariableSpanLast { Length = l } : new VariableSpan { Length = l }).ToList<VariableSpan>(),
        };

        [Fact]
        public void SpansTheRulesRefuseStopTheCalculationWithTheirOwnReason()
        {
            // Four equal spans are the same-span module's case.
            Assert.Equal(VariableSpanDataValidation.BayLengthProblem, Data(6, 6, 6, 6).Validate(out _));
            // End spans need half the longest span, inner spans two fifths of it.
            Assert.Equal(VariableSpanDataValidation.BayMinLengthOuterProblem, Data(3.9, 8, 8).Validate(out _));
            Assert.Equal(VariableSpanDataValidation.BayMinLengthInnerProblem, Data(8, 3.1, 8).Validate(out _));
        }
    }
}

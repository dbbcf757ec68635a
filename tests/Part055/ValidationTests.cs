using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelvilor.Common.Universal;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part055
{
    public class ValidationTests
    {
        private sealed class Span : INotifyPropertyChanged
        {
            private double length = 5;

            public event PropertyChangedEventHandler PropertyChanged;

            [ValidateMinMax(1, 10)]
            public double Length
            {
                get => length;
                set { length = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Length))); }
            }
        }

        [Fact]
        public void ValidatorFollowsTheAttributedPropertyAndReportsOnlyChangesOfState()
        {
            var span = new Span();
            var validator = new Validator(span);
            var changes = new List<string>();
            validator.ErrorsChanged += (s, name) => changes.Add(name);

            span.Length = 12;
            span.Length = 11;
            Assert.True(validator.HasErrors());
            Assert.Equal("Value must in range from 1 to 10.", validator.GetErrors(nameof(Span.Length)).Single());

            span.Length = 10;
            Assert.False(validator.HasErrors());
            Assert.Empty(validator.GetErrors(nameof(Span.Length)));
            Assert.Equal(new[] { "Length", "Length" }, changes);
        }

        [Fact]
        public void BoundsAllowTheirEpsilonAndLetNaNThrough()
        {
            var range = new MinMaxValidator(1, 10, 0.01);
            Assert.True(range.Validate(10.005));
            Assert.False(range.Validate(10.02));
            Assert.True(range.Validate(double.NaN));

            var min = new MinValidator(2, 0);
            Assert.False(min.Validate(1.9));
            Assert.True(min.HasError);
            Assert.False(min.Validate(null));
        }

        [Fact]
        public void ATemplateMemberEndingAtAMissingNodeIsReportedAsAnInvalidNodeId()
        {
            var template = new RoofTemplate
            {
                Points = new List<Point> { new Point { Id = 1, X = 0, Y = 0 }, new Point { Id = 2, X = 1, Y = 0 } },
                Members = new List<Member> { new Member { Id = 1, BeginPoint = 1, EndPoint = 3 } }
            };
            var error = UniversalModuleValidator.ErrorUniversalModule.NoError;
            var message = string.Empty;

            UniversalModuleValidator.Run(template, ref error, ref message);

            Assert.Equal(UniversalModuleValidator.ErrorUniversalModule.Error_InvalidNodeId, error);
        }
    }
}

using AnalysisModelCreator;
using Xunit;

namespace ZalveVan.Tests.Part002
{
    public class GenMatrixTests
    {
        [Fact]
        public void CopyIsDeepAndMultiplyScalesEveryCell()
        {
            var a = new GenMatrix(2, 3);
            Assert.All(a.Matrix, row => Assert.Equal(new double[3], row));
            a.Matrix[0][0] = 1;
            a.Matrix[1][2] = -2;

            var b = new GenMatrix(a);
            a.Multiply(3);

            Assert.Equal(3, a.Matrix[0][0]);
            Assert.Equal(-6, a.Matrix[1][2]);
            Assert.Equal(1, b.Matrix[0][0]);
            Assert.Equal(-2, b.Matrix[1][2]);
            Assert.Equal(2, b.NumRows);
            Assert.Equal(3, b.NumColumns);
        }
    }
}

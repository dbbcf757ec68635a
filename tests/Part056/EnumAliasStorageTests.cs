using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Pelvilor.DataModel;
using Xunit;

namespace ZalveVan.Tests.Part056
{
    public class EnumAliasStorageTests
    {
        [Fact]
        public void ValueSetUnderACallersAliasIsStoredUnderThe056NameAndReadsBack()
        {
            var serializer = new DataContractSerializer(typeof(FireResistanceData));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new FireResistanceData { FireResistanceMethod = FireResistanceMethod.Approximate });

            Assert.Contains(">Appoximate<", Encoding.UTF8.GetString(stream.ToArray()));
            stream.Position = 0;
            var read = (FireResistanceData)serializer.ReadObject(stream);
            Assert.Equal(FireResistanceMethod.Appoximate, read.FireResistanceMethod);
        }
    }
}

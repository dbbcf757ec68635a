using System;
using System.Collections.Generic;
using System.IO;
using SyneLin.Common;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part033
{
    public class DataSerializerTests
    {
        [Fact]
        public void ALibraryItemWithItsBinaryRecordsGoesThroughAnXmlFileAndBack()
        {
            var item = new WsLibData
            {
                TypeId = Guid.NewGuid(),
                LibData = new LibItemData
                {
                    ShortName = "S235",
                    Data = new Dictionary<int, DataRec>
                    {
                        [1] = new DataWrapper<DoubleParam>(1, new DoubleParam { Value = 235e6 }).Data,
                        [2] = new DataWrapper<StringParam>(2, new StringParam { Value = "Bool" }).Data,
                    },
                },
            };
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "lib.xml");
                DataSerializer<WsLibData>.WriteXML(file, item);
                var back = DataSerializer<WsLibData>.ReadXML(file);

                Assert.Equal(item.TypeId, back.TypeId);
                Assert.Equal("S235", back.LibData.ShortName);
                Assert.True(back.LibData.Equals(item.LibData));
                Assert.Equal(235e6, back.LibData.ReadDouble(1));
                Assert.Equal(TypeValue.Bool, back.LibData.ReadEnum<TypeValue>(2));

                back.LibData.WriteDouble(1, 355e6);
                Assert.Equal(355e6, back.LibData.ReadDouble(1));
                Assert.False(back.LibData.Equals(item.LibData));
                Assert.Null(DataSerializer<WsLibData>.ReadXML(Path.Combine(dir, "missing.xml")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AMissingRecordReadsAsDefaultOrTheGivenDefault()
        {
            var data = new LibItemData { Data = new Dictionary<int, DataRec>() };
            Assert.Equal(0.0, data.ReadDouble(7));
            Assert.Equal(4.5, data.ReadDoubleOrDefault(7, 4.5));
            Assert.Equal("x", data.ReadStringOrDefault(7, "x"));
            Assert.Equal(TypeValue.Object, DataRec.ParseType("NoSuchType"));
        }

        [Fact]
        public void AValueWrittenUnderANewIdIsStoredAndReadBack()
        {
            var data = new LibItemData { Data = new Dictionary<int, DataRec>() };
            data.WriteDouble(7, 4.5);
            data.WriteEnum(8, TypeValue.Bool);
            Assert.Equal(4.5, data.ReadDouble(7));
            Assert.Equal(TypeValue.Bool, data.ReadEnum<TypeValue>(8));
            Assert.Equal(TypeValue.Double, data.FindData(7).TypeValue);
        }

        [Fact]
        public void AWrapperMadeFromAnIdAndAValueReadsItsClassNamedTypeAsObject()
        {
            var wrapper = new DataWrapper<DoubleParam>(3, new DoubleParam { Value = 2.5 });
            Assert.Equal("DoubleParam", wrapper.Data.Type);
            Assert.Equal(TypeValue.Object, wrapper.Type);
        }
    }
}

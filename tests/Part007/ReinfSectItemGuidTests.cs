using System;
using System.Linq;
using System.Reflection;
using SyneLin.WsLibCssService;
using Xunit;

namespace ZalveVan.Tests.Part007
{
    public class ReinfSectItemGuidTests
    {
        [Fact]
        public void EveryReinforcementLayoutHasItsOwnId()
        {
            var ids = typeof(ReinfSectItem_GUID).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(field => (Guid)field.GetValue(null)).ToList();

            Assert.Equal(ids.Count, ids.Distinct().Count());
        }
    }
}

using System.Collections.Generic;
using CI.Common;
using SyneLin.LTools.Data;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes.Data;
using Xunit;

namespace ZalveVan.Tests.Part018
{
  public class MemoryContextTests
  {
    /// <summary>The workspace stamps a project with a version record taken from the licence data.</summary>
    [Fact]
    public void VersionRecordIsTakenFromTheLicenceData()
    {
      var data = DE.Instance.Data;
      int[] keys = { 864, 867, 868, 875, 877, 878, 879 };
      try
      {
        data[868] = new LData { CName = "Holder" };
        data[867] = "user-1";
        data[864] = " (student)";
        data[877] = "network";
        data[875] = true;
        var earlier = new VersionData { Name = "older" };

        var list = MemoryContext.GenerateDrive(new List<VersionData> { earlier }, "import");

        Assert.Equal(2, list.Count);
        Assert.Same(earlier, list[0]);
        var record = list[1];
        Assert.Equal(("Holder (student)", "user-1", "network", "import", true), (record.Name, record.ID, record.NALicenseType, record.From, record.Is));
        Assert.Null(record.NAActivationType);
        Assert.False(string.IsNullOrEmpty(record.Vs));

        data.TryRemove(875, out _);
        Assert.False(MemoryContext.GenerateDrive(null)[0].Is);
      }
      finally
      {
        foreach (var key in keys)
        {
          data.TryRemove(key, out _);
        }
      }
    }
  }
}

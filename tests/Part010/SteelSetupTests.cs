using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Steel.SIA;
using GALVENO.Services.Steel.Setup.SIA.Nonconformity;
using GALVENO.Services.SteelSetup.NonConformityECSteel;
using GALVENO.Services.SteelSetup.SetupEC;
using Xunit;

namespace ZalveVan.Tests.Part010
{
    public class SteelSetupTests
    {
        [Fact]
        public void AMemberTypesDeflectionLimitIsTakenFromTheSetupAndItsCopyIsItsOwn()
        {
            var limits = new DeflectionLimits(new List<DeflectionLimitItem>
            {
                new DeflectionLimitItem("Beam", 250),
                new DeflectionLimitItem("Cantilever", 150),
            });
            var changed = new List<string>();
            limits.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            var copy = (DeflectionLimits)limits.GetShallowCopy();
            copy.Items[1].Limit = 100;
            Assert.Equal(150, limits.Items[1].Limit);
            Assert.Empty(changed);

            limits.Items[0].Limit = 300;
            Assert.Equal(new[] { "" }, changed);
            Assert.Equal(300, System.Linq.Enumerable.First(limits.Items, i => i.MemberType == "Beam").Limit);
        }

        [Fact]
        public void TheSiaSetupRaisesItsIssuesByTheirGuid()
        {
            var setup = new NCSetupSIASteel();

            NonConformityIssue lambda = setup.GetIssue(typeof(NCIssueLambdaDLimitExceeded).GUID);
            Assert.Equal(NonConformitySeverity.Hint, lambda.Severity);
            Assert.Equal(NonConformitySeverity.Error, setup.GetIssue(typeof(NCIssueCheckOfNUMember).GUID).Severity);
            Assert.IsType<NonConformityIssueSteelClass4>(setup.GetIssue(typeof(NonConformityIssueSteelClass4).GUID));
            // The Vz issue is the EC check's, not the SIA one's.
            Assert.Null(setup.GetIssue(new NonConformityVz().Guid));
            Assert.Equal(NonConformitySeverity.Critical, new NonConformityVz().Severity);
        }

        [Fact]
        public void DesignOptionsStoredByAnEarlierVersionGetTheDefaultFireSettingsOnLoad()
        {
            var options = new DesignOptionsDataSIA { HeatTransferCoeff = 5, RequiredTimeOfFireResistance = 1800 };
            options.OnLoad();
            Assert.Equal(25, options.HeatTransferCoeff);
            Assert.Equal(900, options.RequiredTimeOfFireResistance);
            Assert.True(options.IsModified);

            // Stored by this version, its settings stay.
            options.HeatTransferCoeff = 5;
            options.OnStore();
            options.OnLoad();
            Assert.Equal(5, options.HeatTransferCoeff);
            Assert.False(options.IsModified);
            Assert.Equal("DG 0", options.Name);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.Purlins.Project;
using Pelvilor.Purlins.Services;
using Pelvilor.Purlins.ViewModels;
using Pelvilor.Purlins.ViewModels.Common;
using Prism.Events;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class PurlinsHomeViewModelTests
    {
        /// <summary>Records each call; a call that returns an interface gets another recorder, the country its value.</summary>
        public class Recorder : DispatchProxy
        {
            public static readonly List<string> Calls = new List<string>();
            public static CountryCode Country;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                lock (Calls) Calls.Add(targetMethod.Name + "(" + string.Join(",", args ?? Array.Empty<object>()) + ")");
                var type = targetMethod.ReturnType;
                if (type == typeof(CountryCode)) return Country;
                return type.IsInterface ? DispatchProxy.Create(type, typeof(Recorder)) : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        [Fact]
        public void ChoosingAModuleOpensItsViewInANewTabAndTheWindModuleIsClosedInDenmark()
        {
            Recorder.Country = CountryCode.DK;
            var home = new PurlinsHomeViewModel(DispatchProxy.Create<IApplicationSettings, Recorder>(), DispatchProxy.Create<ITabService, Recorder>(),
                DispatchProxy.Create<IPurlinsTabPageService, Recorder>(), new EventAggregator());

            home.ActionCommand.Execute(Modules.VariableSpans);

            Assert.Contains("GetViewByModule(VariableSpans)", Recorder.Calls);
            Assert.Contains(Recorder.Calls, c => c.StartsWith("New(") && c.EndsWith(",DK)"));
            Assert.Contains(Recorder.Calls, c => c.StartsWith("ChangePage("));
            Assert.False(home.ActionCommand.CanExecute(Modules.WindModule));
            Recorder.Country = CountryCode.CZ;
            Assert.True(home.ActionCommand.CanExecute(Modules.WindModule));
        }

        [Fact]
        public void TheActionIsDisabledWhileNoModuleIsChosen()
        {
            var home = new PurlinsHomeViewModel(DispatchProxy.Create<IApplicationSettings, Recorder>(), DispatchProxy.Create<ITabService, Recorder>(),
                DispatchProxy.Create<IPurlinsTabPageService, Recorder>(), new EventAggregator());

            Assert.False(home.ActionCommand.CanExecute(null));
        }

        [Fact]
        public void DeflectionLimitsFollowTheCountry()
        {
            Assert.Equal((250, 250), (InitializeHelper.DefaultDeflectionLimit(CountryCode.USA1), InitializeHelper.DefaultDeflectionLimit2(CountryCode.USA1)));
            Assert.Equal((150, 180), (InitializeHelper.DefaultDeflectionLimit(CountryCode.USA2), InitializeHelper.DefaultDeflectionLimit2(CountryCode.USA2)));
            Assert.Equal((200, 200), (InitializeHelper.DefaultDeflectionLimit(CountryCode.CZ), InitializeHelper.DefaultDeflectionLimit2(CountryCode.CZ)));
        }
    }
}

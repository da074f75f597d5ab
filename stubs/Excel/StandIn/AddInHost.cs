// Stand-in for the Office add-in loader (what Office and the VSTO runtime do to start an add-in): it
// hands the add-in the stand-in Excel application and calls AddInBase's hooks in the real order, so the
// add-in runs without Office.
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Excel = Microsoft.Office.Interop.Excel;

namespace Office.StandIn
{
    /// <summary>
    /// Plays Office's part for an add-in deriving from Microsoft.Office.Tools.AddInBase:
    /// <code>
    /// var host = new AddInHost();                               // or new AddInHost(app)
    /// var addIn = new ThisAddIn(host.Factory, host);            // (ApplicationFactory, IServiceProvider)
    /// IRibbonExtensibility ribbon = host.Start(addIn);          // Initialize, ribbon, COM service, Startup
    /// ... host.Application is the Excel the add-in sees ...
    /// host.Stop(addIn);                                         // Shutdown
    /// </code>
    /// As a service provider it gives the application for typeof(Excel.Application) / typeof(Excel._Application),
    /// which is what AddInBase.GetHostItem asks for.
    /// </summary>
    public class AddInHost : IServiceProvider
    {
        public AddInHost() : this(new StandInApplication())
        {
        }

        public AddInHost(StandInApplication application)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
            Factory = new StandInApplicationFactory();
        }

        public StandInApplication Application { get; }
        public StandInApplicationFactory Factory { get; }

        /// <summary>What CreateRibbonExtensibilityObject returned (null before Start).</summary>
        public IRibbonExtensibility Ribbon { get; private set; }

        /// <summary>What RequestComAddInAutomationService returned (null before Start).</summary>
        public object ComAddInAutomationService { get; private set; }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(Excel.Application) || serviceType == typeof(Excel._Application) || serviceType == typeof(StandInApplication))
                return Application;
            if (serviceType == typeof(Microsoft.Office.Tools.Excel.ApplicationFactory) || serviceType == typeof(StandInApplicationFactory))
                return Factory;
            return null;
        }

        /// <summary>Initialize(), then CreateRibbonExtensibilityObject(), RequestComAddInAutomationService(), FinishInitialization() (Startup).</summary>
        public IRibbonExtensibility Start(AddInBase addIn)
        {
            Initialize(addIn);
            CreateRibbon(addIn);
            RequestComAddInAutomationService(addIn);
            FinishInitialization(addIn);
            return Ribbon;
        }

        public void Initialize(AddInBase addIn) => addIn.HostInitialize();

        public IRibbonExtensibility CreateRibbon(AddInBase addIn) => Ribbon = addIn.HostCreateRibbonExtensibilityObject();

        public object RequestComAddInAutomationService(AddInBase addIn) =>
            ComAddInAutomationService = addIn.HostRequestComAddInAutomationService();

        /// <summary>Raises Startup (through the add-in's FinishInitialization).</summary>
        public void FinishInitialization(AddInBase addIn) => addIn.HostFinishInitialization();

        /// <summary>Raises Shutdown (OnShutdown).</summary>
        public void Stop(AddInBase addIn) => addIn.HostShutdown();
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Plf.Ramco.WebCallout.Interface;
using Ramco.VW.RT.State;
using Ramco.VW.RT.Web.Core;
using UiProfileCallouts;

namespace Example
{
    // Does the host's part: opens a session, then calls each callout as the runtime does at each point of a screen's life.
    public static class Program
    {
        public static void Main()
        {
            SessionManager sessionManager = VWSession.Open();
            ISessionManager ISManager = sessionManager;
            IMessage IMsg = sessionManager.GetMessageObject();
            IScreenObjectLauncher IHandler = null;
            IDataBroker IDBroker = null;
            XmlNode nodeScreenInfo = new XmlDocument().CreateElement("screen");
            string url;

            foreach (object callout in new object[] { new UiProfileIlboAdapter(), new acvwcompflyent() })
            {
                IIlboCallOut hooks = (IIlboCallOut)callout;
                IILBO ilbo = (IILBO)callout;
                IContext ISMContext = (IContext)callout;
                Console.WriteLine("== " + callout.GetType().Name);

                Dictionary<string, object> htContextItems = new Dictionary<string, object> { { "ILBOCode", "ep_ui_prf" } };
                Print("Constructor_Start", hooks.Constructor_Start(ref htContextItems));
                hooks.AddViewInfo_Start(ref htContextItems);
                Print("AddViewInfo_Start", "(void)");
                hooks.AddViewInfo_After_Context(ref htContextItems, ref ISManager, ref ISMContext);
                Print("AddViewInfo_After_Context", "(void)");
                hooks.AddViewInfo_End(ref htContextItems, ref ISManager, ref ISMContext);
                Print("AddViewInfo_End", "(void)");
                Print("Constructor_After_AddViewInfo", hooks.Constructor_After_AddViewInfo(ref htContextItems));
                hooks.InitializeControls_Start(ref htContextItems);
                Print("InitializeControls_Start", "(void)");
                hooks.InitializeControls_End(ref htContextItems);
                Print("InitializeControls_End", "(void)");
                Print("Constructor_After_InitializeControls", hooks.Constructor_After_InitializeControls(ref htContextItems));
                Print("Constructor_End", hooks.Constructor_End(ref htContextItems));
                Hashtable htOldContextItems = new Hashtable { { "ILBOCode", "ep_ui_prf" } };
                Print("Constructor_Start (Hashtable)", hooks.Constructor_Start(ref htOldContextItems));
                Print("Constructor_End (Hashtable)", hooks.Constructor_End(ref htOldContextItems));

                Print("GetControl", ilbo.GetControl("btnSave"));
                Print("GetDataItem", ilbo.GetDataItem("", "username", 1));
                ilbo.SetDataItem("", "username", 1, "admin");
                Print("SetDataItem", "(void)");
                Print("GetDataItemInstances", ilbo.GetDataItemInstances("", "username"));
                Print("GetVariable", ilbo.GetVariable("ouinstance"));
                ilbo.GetScreenData("main", nodeScreenInfo);
                Print("GetScreenData", "(void)");
                ilbo.UpdateScreenData("main", nodeScreenInfo);
                Print("UpdateScreenData", "(void)");
                ilbo.GetTaskData("main", "save", nodeScreenInfo);
                Print("GetTaskData", "(void)");
                Print("GetDisplayURL", ilbo.GetDisplayURL("main"));
                Print("PreProcess1", ilbo.PreProcess1());
                Print("PreProcess2", ilbo.PreProcess2());
                Print("PreProcess3", ilbo.PreProcess3());
                ilbo.ResetControls();
                Print("ResetControls", "(void)");
                Print("PerformTask", ilbo.PerformTask("btnSave", "click", "", out url), url);
                ISMContext.SetContextValue("ICT_ACTIVE_TAB", "main");
                Print("SetContextValue", "(void)");
                Print("GetContextValue", ISMContext.GetContextValue("ICT_ACTIVE_TAB"));

                string sServiceName = "ep_ui_prf_save";
                bool bServiceResult = true;
                Exception ex = new Exception("service failed");
                Print("PerformTask_Start", hooks.PerformTask_Start("btnSave", "click", "", out url, ref htContextItems), url);
                Print("PerformTask_After_Context", hooks.PerformTask_After_Context("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker), url);
                Print("PerformTask_Before_ExecuteService", hooks.PerformTask_Before_ExecuteService("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker), url);
                Print("ExecuteService_Start", hooks.ExecuteService_Start(ref sServiceName));
                Print("ExecuteService_End", hooks.ExecuteService_End(ref sServiceName));
                Print("PerformTask_After_ExecuteService", hooks.PerformTask_After_ExecuteService("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult), url);
                Print("PerformTask_End", hooks.PerformTask_End("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult), url);
                Print("PerformTask_ErrHdlr", hooks.PerformTask_ErrHdlr("btnSave", "click", "", out url, ref htContextItems, ref ex), url);

                VWRequestState reqState = new VWRequestState();
                IAsyncResult ar = Task.CompletedTask;
                Print("BeginPerformTask_Start", hooks.BeginPerformTask_Start(null, reqState, ref htContextItems));
                Print("BeginPerformTask_End", hooks.BeginPerformTask_End(null, reqState, ref htContextItems));
                Print("EndPerformTask_Start", hooks.EndPerformTask_Start(ar));
                Print("EndPerformTask_End", hooks.EndPerformTask_End(ar, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult));
            }

            new UiProfileIlboAdapter().FillMessageObject("UiProfileIlboAdapter : PerformTask()", "ILBO0009", "Profile could not be saved");
            new acvwcompflyent().FillMessageObject("acvwcompflyent : PerformTask()", "ILBO0009", "Profile could not be saved");
            Console.WriteLine("== messages");
            foreach (string[] message in sessionManager.Message.Messages)
            {
                Console.WriteLine(string.Join(" | ", message));
            }
        }

        private static void Print(string sCall, object oAnswer, string sTargetURL = null)
        {
            Console.WriteLine(sCall + ": " + (oAnswer ?? "null") + (sTargetURL == null ? "" : ", target URL \"" + sTargetURL + "\""));
        }
    }
}

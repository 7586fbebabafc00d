/*
 * Drives two callout classes through the runtime's callout hooks and prints each answer to the
 * console, acting as the host. Main first opens a web session, so HttpContext.Current carries a
 * session manager. For each callout it then casts the one object to the hook, screen and context
 * interfaces. It calls hooks and screen methods in the order of a screen's life: construction,
 * control and data access, screen and task data, preprocessing, synchronous and begin/end task
 * runs, then the error handlers. Last, it prints what FillMessageObject left on the session's
 * message object.
 */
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
            // Must run before any callout call. Open sets HttpContext.Current to a new context
            // whose session holds this manager under "SessionManager". The messages printed at the
            // end are read back from this same manager's Message list.
            SessionManager sessionManager = VWSession.Open();
            // ISManager and IMsg live outside the loop and go to hooks by ref, so a hook that
            // replaces either one changes what the second callout receives.
            ISessionManager ISManager = sessionManager;
            IMessage IMsg = sessionManager.GetMessageObject();
            // IHandler and IDBroker stay null, so hooks get no screen launcher and no data broker
            // here.
            IScreenObjectLauncher IHandler = null;
            IDataBroker IDBroker = null;
            // An empty "screen" element in a document of its own. It is declared once for both
            // callouts and passed by ref, so a hook that swaps the node hands its replacement to
            // every later screen-data and task-data call, the second callout's included.
            XmlNode nodeScreenInfo = new XmlDocument().CreateElement("screen");
            // Left unassigned; every use first passes it as an out argument, which the compiler
            // requires before it can be read.
            string url;

            // Each object must implement IIlboCallOut, IILBO and IContext; the casts below throw
            // InvalidCastException for one that lacks any of them.
            foreach (object callout in new object[] { new UiProfileIlboAdapter(), new acvwcompflyent() })
            {
                // All three variables refer to the one callout object, so the hooks and the
                // host-side calls such as GetControl and SetContextValue reach the same instance.
                IIlboCallOut hooks = (IIlboCallOut)callout;
                IILBO ilbo = (IILBO)callout;
                IContext ISMContext = (IContext)callout;
                Console.WriteLine("== " + callout.GetType().Name);

                // A fresh dictionary per callout, seeded with "ep_ui_prf" under "ILBOCode". It
                // goes by ref to most hooks, so entries one hook adds, or a new dictionary it
                // assigns, reach the hooks after it.
                Dictionary<string, object> htContextItems = new Dictionary<string, object> { { "ILBOCode", "ep_ui_prf" } };
                Print("Constructor_Start", hooks.Constructor_Start(ref htContextItems));
                // A void call can't be an argument, so void hooks go through the Action overload
                // of Print, which runs the lambda and then prints "(void)". The lambda captures
                // the locals themselves, so its ref arguments still write back to them.
                Print("AddViewInfo_Start", () => hooks.AddViewInfo_Start(ref htContextItems));
                Print("AddViewInfo_After_Context", () => hooks.AddViewInfo_After_Context(ref htContextItems, ref ISManager, ref ISMContext));
                Print("AddViewInfo_End", () => hooks.AddViewInfo_End(ref htContextItems, ref ISManager, ref ISMContext));
                Print("Constructor_After_AddViewInfo", hooks.Constructor_After_AddViewInfo(ref htContextItems));
                Print("InitializeControls_Start", () => hooks.InitializeControls_Start(ref htContextItems));
                Print("InitializeControls_End", () => hooks.InitializeControls_End(ref htContextItems));
                Print("Constructor_After_InitializeControls", hooks.Constructor_After_InitializeControls(ref htContextItems));
                Print("Constructor_End", hooks.Constructor_End(ref htContextItems));
                // The Hashtable overloads get a table of their own; nothing written into it
                // reaches htContextItems.
                Hashtable htOldContextItems = new Hashtable { { "ILBOCode", "ep_ui_prf" } };
                Print("Constructor_Start (Hashtable)", hooks.Constructor_Start(ref htOldContextItems));
                Print("Constructor_End (Hashtable)", hooks.Constructor_End(ref htOldContextItems));

                // Sample arguments for one control, data item, variable, tab, task and context
                // value. They are ref arguments below, so if a _Start hook rewrites, say,
                // sDataItemName, the host call and the _End hook after it use the rewritten name.
                string sControlID = "btnSave", sLinkID = "", sDataItemName = "username", sValue = "admin", sVariable = "ouinstance";
                string sTabName = "main", sTaskName = "save", sContextName = "ICT_ACTIVE_TAB";
                long nInstance = 1;
                object oContextValue = "main";
                // Each IILBO call sits between its _Start and _End hooks.
                Print("GetControl_Start", hooks.GetControl_Start(ref htContextItems, ref sControlID));
                // The IILBO methods take plain values, so they see whatever the hooks before them
                // left in the locals.
                Print("GetControl", ilbo.GetControl(sControlID));
                Print("GetControl_End", hooks.GetControl_End(ref htContextItems, ref sControlID));
                Print("GetDataItem_Start", hooks.GetDataItem_Start(ref sLinkID, ref sDataItemName, ref nInstance, ref htContextItems));
                Print("GetDataItem", ilbo.GetDataItem(sLinkID, sDataItemName, nInstance));
                Print("GetDataItem_End", hooks.GetDataItem_End(ref sLinkID, ref sDataItemName, ref nInstance, ref htContextItems));
                Print("SetDataItem_Start", () => hooks.SetDataItem_Start(ref sLinkID, ref sDataItemName, ref nInstance, ref sValue, ref htContextItems));
                Print("SetDataItem", () => ilbo.SetDataItem(sLinkID, sDataItemName, nInstance, sValue));
                Print("SetDataItem_End", () => hooks.SetDataItem_End(ref sLinkID, ref sDataItemName, ref nInstance, ref sValue, ref htContextItems));
                Print("GetDataItemInstances_Start", hooks.GetDataItemInstances_Start(ref sLinkID, ref sDataItemName, ref htContextItems));
                Print("GetDataItemInstances", ilbo.GetDataItemInstances(sLinkID, sDataItemName));
                Print("GetDataItemInstances_End", hooks.GetDataItemInstances_End(ref sLinkID, ref sDataItemName, ref htContextItems));
                // The hook form of GetVariable also takes the context dictionary; the IILBO form
                // takes only the variable name.
                Print("GetVariable (hook)", hooks.GetVariable(ref sVariable, ref htContextItems));
                Print("GetVariable", ilbo.GetVariable(sVariable));
                Print("GetScreenData_Start", () => hooks.GetScreenData_Start(ref sTabName, ref nodeScreenInfo, ref htContextItems));
                Print("GetScreenData", () => ilbo.GetScreenData(sTabName, nodeScreenInfo));
                Print("GetScreenData_End", () => hooks.GetScreenData_End(ref sTabName, ref nodeScreenInfo, ref htContextItems));
                Print("UpdateScreenData_Start", () => hooks.UpdateScreenData_Start(ref sTabName, ref nodeScreenInfo, ref htContextItems));
                Print("UpdateScreenData", () => ilbo.UpdateScreenData(sTabName, nodeScreenInfo));
                // Here this hook runs once, after UpdateScreenData has returned.
                Print("UpdateScreenData_Inside_SelectCase_TabName", () => hooks.UpdateScreenData_Inside_SelectCase_TabName(ref sTabName, ref nodeScreenInfo, ref htContextItems));
                Print("UpdateScreenData_End", () => hooks.UpdateScreenData_End(ref sTabName, ref nodeScreenInfo, ref htContextItems));
                Print("GetTaskData_Start", () => hooks.GetTaskData_Start(ref sTabName, ref sTaskName, ref nodeScreenInfo));
                Print("GetTaskData", () => ilbo.GetTaskData(sTabName, sTaskName, nodeScreenInfo));
                Print("GetTaskData_End", () => hooks.GetTaskData_End(ref sTabName, ref sTaskName, ref nodeScreenInfo));
                Print("GetDisplayURL_Start", hooks.GetDisplayURL_Start(ref sTabName));
                Print("GetDisplayURL", ilbo.GetDisplayURL(sTabName));
                Print("GetDisplayURL_End", hooks.GetDisplayURL_End(ref sTabName));
                Print("PreProcess1_Start", hooks.PreProcess1_Start(ref htContextItems));
                Print("PreProcess1", ilbo.PreProcess1());
                Print("PreProcess1_End", hooks.PreProcess1_End(ref htContextItems));
                Print("PreProcess2_Start", hooks.PreProcess2_Start(ref htContextItems));
                Print("PreProcess2", ilbo.PreProcess2());
                Print("PreProcess2_After_ExecuteService", hooks.PreProcess2_After_ExecuteService(ref htContextItems));
                Print("PreProcess2_End", hooks.PreProcess2_End(ref htContextItems));
                Print("PreProcess3_Start", hooks.PreProcess3_Start(ref htContextItems));
                Print("PreProcess3", ilbo.PreProcess3());
                Print("PreProcess3_After_ExecuteService", hooks.PreProcess3_After_ExecuteService(ref htContextItems));
                Print("PreProcess3_End", hooks.PreProcess3_End(ref htContextItems));
                Print("ResetControls_Start", () => hooks.ResetControls_Start(ref htContextItems));
                Print("ResetControls", () => ilbo.ResetControls());
                Print("ResetControls_End", () => hooks.ResetControls_End(ref htContextItems));
                // C# evaluates arguments left to right, so PerformTask has assigned url through
                // its out parameter before the third argument reads it. The printed target URL is
                // therefore the one this call produced.
                Print("PerformTask", ilbo.PerformTask("btnSave", "click", "", out url), url);
                Print("SetContextValue_Start", () => hooks.SetContextValue_Start(ref sContextName, ref oContextValue, ref htContextItems));
                Print("SetContextValue", () => ISMContext.SetContextValue(sContextName, oContextValue));
                Print("SetContextValue_End", () => hooks.SetContextValue_End(ref sContextName, ref oContextValue, ref htContextItems));
                Print("GetContextValue_Start", hooks.GetContextValue_Start(ref sContextName, ref htContextItems));
                Print("GetContextValue", ISMContext.GetContextValue(sContextName));
                Print("GetContextValue_End", hooks.GetContextValue_End(ref sContextName, ref htContextItems));

                // bServiceResult = true tells the after-service hooks that the service succeeded.
                // ex is constructed but never thrown, so the error handlers receive it with a null
                // stack trace.
                string sServiceName = "ep_ui_prf_save";
                bool bServiceResult = true;
                Exception ex = new Exception("service failed");
                // Each of these hooks rewrites url through its out parameter, and Print reads it
                // right after, so each line shows that hook's own target URL.
                Print("PerformTask_Start", hooks.PerformTask_Start("btnSave", "click", "", out url, ref htContextItems), url);
                Print("PerformTask_After_Context", hooks.PerformTask_After_Context("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker), url);
                Print("PerformTask_Before_ExecuteService", hooks.PerformTask_Before_ExecuteService("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker), url);
                Print("ExecuteService_Start", hooks.ExecuteService_Start(ref sServiceName));
                Print("ExecuteService_End", hooks.ExecuteService_End(ref sServiceName));
                Print("PerformTask_After_ExecuteService", hooks.PerformTask_After_ExecuteService("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult), url);
                Print("PerformTask_End", hooks.PerformTask_End("btnSave", "click", "", out url, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult), url);
                Print("PerformTask_ErrHdlr", hooks.PerformTask_ErrHdlr("btnSave", "click", "", out url, ref htContextItems, ref ex), url);

                // reqState is one empty request state shared by all begin hooks, which also get a
                // null AsyncCallback. ar is an already completed Task, which implements
                // IAsyncResult, so the end hooks get a finished result without any real
                // asynchronous call.
                VWRequestState reqState = new VWRequestState();
                IAsyncResult ar = Task.CompletedTask;
                Print("BeginPerformTask_Start", hooks.BeginPerformTask_Start(null, reqState, ref htContextItems));
                Print("BeginPerformTask_After_Context", hooks.BeginPerformTask_After_Context(null, reqState, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker));
                Print("BeginPerformTask_Before_ExecuteService", hooks.BeginPerformTask_Before_ExecuteService(null, reqState, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker));
                Print("BeginExecuteService_Start", hooks.BeginExecuteService_Start(null, reqState));
                Print("BeginPerformTask_After_ExecuteService", hooks.BeginPerformTask_After_ExecuteService(null, reqState, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult));
                Print("BeginPerformTask_End", hooks.BeginPerformTask_End(null, reqState, ref htContextItems));
                Print("EndPerformTask_Start", hooks.EndPerformTask_Start(ar));
                Print("EndPerformTask_After_Context", hooks.EndPerformTask_After_Context(ar, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker));
                Print("EndExecuteService_End", hooks.EndExecuteService_End(ref ar));
                Print("EndPerformTask_After_ExecuteService", hooks.EndPerformTask_After_ExecuteService(ar, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult));
                Print("EndPerformTask_End", hooks.EndPerformTask_End(ar, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult));

                // The error handlers run last, each with the same ex and with the values the
                // earlier hooks left in the locals.
                Print("AddViewInfo_ErrHdlr", () => hooks.AddViewInfo_ErrHdlr(ref htContextItems, ref ISManager, ref ISMContext, ref ex));
                Print("InitializeControls_ErrHdlr", () => hooks.InitializeControls_ErrHdlr(ref htContextItems, ref ex));
                Print("GetControl_ErrHdlr", hooks.GetControl_ErrHdlr(ref htContextItems, ref sControlID, ref ex));
                Print("GetDataItem_ErrHdlr", hooks.GetDataItem_ErrHdlr(ref sLinkID, ref sDataItemName, ref nInstance, ref htContextItems, ref ex));
                Print("SetDataItem_ErrHdlr", () => hooks.SetDataItem_ErrHdlr(ref sLinkID, ref sDataItemName, ref nInstance, ref sValue, ref htContextItems, ref ex));
                Print("GetDataItemInstances_ErrHdlr", hooks.GetDataItemInstances_ErrHdlr(ref sLinkID, ref sDataItemName, ref htContextItems, ref ex));
                Print("GetScreenData_ErrHdlr", () => hooks.GetScreenData_ErrHdlr(ref sTabName, ref nodeScreenInfo, ref htContextItems, ref ex));
                Print("UpdateScreenData_ErrHdlr", () => hooks.UpdateScreenData_ErrHdlr(ref sTabName, ref nodeScreenInfo, ref htContextItems, ref ex));
                Print("GetTaskData_ErrHdlr", () => hooks.GetTaskData_ErrHdlr(ref sTabName, ref sTaskName, ref nodeScreenInfo, ref ex));
                Print("GetDisplayURL_ErrHdlr", hooks.GetDisplayURL_ErrHdlr(ref sTabName, ref ex));
                Print("PreProcess1_ErrHdlr", hooks.PreProcess1_ErrHdlr(ref htContextItems, ref ex));
                Print("PreProcess2_ErrHdlr", hooks.PreProcess2_ErrHdlr(ref htContextItems, ref ex));
                Print("PreProcess3_ErrHdlr", hooks.PreProcess3_ErrHdlr(ref htContextItems, ref ex));
                Print("ResetControls_ErrHdlr", () => hooks.ResetControls_ErrHdlr(ref htContextItems, ref ex));
                Print("SetContextValue_ErrHdlr", () => hooks.SetContextValue_ErrHdlr(ref sContextName, ref oContextValue, ref htContextItems, ref ex));
                Print("GetContextValue_ErrHdlr", hooks.GetContextValue_ErrHdlr(ref sContextName, ref htContextItems, ref ex));
                Print("ExecuteService_ErrHdlr", hooks.ExecuteService_ErrHdlr(ref sServiceName, ref ex));
                Print("BeginPerformTask_ErrHdlr", hooks.BeginPerformTask_ErrHdlr(null, reqState, ref htContextItems, ref ex));
                Print("BeginExecuteService_ErrHdlr", hooks.BeginExecuteService_ErrHdlr(null, reqState, ref ex));
                Print("EndExecuteService_ErrHdlr", hooks.EndExecuteService_ErrHdlr(ref ar, ref ex));
                Print("EndPerformTask_ErrHdlr", hooks.EndPerformTask_ErrHdlr(ar, ref htContextItems, ref ex));
            }

            // Called directly on new instances of the concrete classes, not on the loop's objects.
            // The tests expect each call to add one entry to the message object of the session
            // that Open put on HttpContext.Current.
            new UiProfileIlboAdapter().FillMessageObject("UiProfileIlboAdapter : PerformTask()", "ILBO0009", "Profile could not be saved");
            new acvwcompflyent().FillMessageObject("acvwcompflyent : PerformTask()", "ILBO0009", "Profile could not be saved");
            Console.WriteLine("== messages");
            // Each entry holds the five AddMessage arguments in order (number, message, method,
            // parameter, severity), printed joined by " | ".
            foreach (string[] message in sessionManager.Message.Messages)
            {
                Console.WriteLine(string.Join(" | ", message));
            }
        }

        /// <summary>
        /// The call runs first, so an exception from a hook propagates out of Main before its name
        /// is printed.
        /// </summary>
        private static void Print(string sCall, Action call)
        {
            call();
            Print(sCall, "(void)");
        }

        /// <summary>
        /// A null answer prints as "null". The target URL part appears whenever sTargetURL is
        /// non-null, so an empty URL still shows: ("PerformTask", true, "") prints PerformTask:
        /// True, target URL "".
        /// </summary>
        private static void Print(string sCall, object oAnswer, string sTargetURL = null)
        {
            Console.WriteLine(sCall + ": " + (oAnswer ?? "null") + (sTargetURL == null ? "" : ", target URL \"" + sTargetURL + "\""));
        }
    }
}

/*
 * xUnit theories that check the answers both callout classes give the runtime. Hooks that let
 * construction and tasks go on must return true. Target URLs and data items come back empty,
 * instance counts as 1, and controls and context values from the hooks tried as null.
 * FillMessageObject must post exactly one message to the session's message object, or throw
 * nothing when there is no HttpContext. Callouts supplies one instance of each class, and each
 * theory casts it to the interfaces it calls. The last two tests set HttpContext.Current
 * themselves rather than relying on what another test left there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using Plf.Ramco.WebCallout.Interface;
using Ramco.VW.RT.State;
using Ramco.VW.RT.Web.Core;
using UiProfileCallouts;
using Xunit;

namespace UiProfileCallouts.Tests
{
    // Each test runs for both callouts, called through the runtime's interfaces as the host calls them.
    public class CalloutTests
    {
        /// <summary>
        /// Each row holds one argument, the callout object, which goes to the theory's object
        /// parameter.
        /// </summary>
        public static IEnumerable<object[]> Callouts()
        {
            yield return new object[] { new UiProfileIlboAdapter() };
            yield return new object[] { new acvwcompflyent() };
        }

        [Theory, MemberData(nameof(Callouts))]
        public void ScreenConstructionHooksAnswerTrueInBothContextForms(object callout)
        {
            IIlboCallOut hooks = (IIlboCallOut)callout;
            Dictionary<string, object> items = new Dictionary<string, object>();
            Hashtable oldItems = new Hashtable();

            // The dictionaries here are empty, unlike the host's, which carries "ILBOCode", so the
            // hooks must answer true with no entries at all.
            Assert.True(hooks.Constructor_Start(ref items));
            Assert.True(hooks.Constructor_After_AddViewInfo(ref items));
            Assert.True(hooks.Constructor_After_InitializeControls(ref items));
            Assert.True(hooks.Constructor_End(ref items));
            // The Hashtable overloads must answer true as well.
            Assert.True(hooks.Constructor_Start(ref oldItems));
            Assert.True(hooks.Constructor_End(ref oldItems));
        }

        [Theory, MemberData(nameof(Callouts))]
        public void TaskHooksLetTheTaskGoOnWithNoTargetUrl(object callout)
        {
            IIlboCallOut hooks = (IIlboCallOut)callout;
            IContext context = (IContext)callout;
            // A bare SessionManager, not one from VWSession.Open, so this test puts nothing on
            // HttpContext.Current.
            ISessionManager manager = new SessionManager();
            IMessage message = manager.GetMessageObject();
            IScreenObjectLauncher launcher = null;
            IDataBroker broker = null;
            Dictionary<string, object> items = new Dictionary<string, object>();
            string service = "ep_ui_prf_save";
            bool serviceResult = true;
            Exception ex = new Exception("failed");
            string url;

            // Assert.Equal("", url) fails on null, so a hook must set its out url to an empty
            // string, not leave it null.
            Assert.True(hooks.PerformTask_Start("btnSave", "click", "", out url, ref items));
            Assert.Equal("", url);
            Assert.True(hooks.PerformTask_After_Context("btnSave", "click", "", out url, ref items, ref context, ref manager, ref message, ref launcher, ref broker));
            Assert.Equal("", url);
            Assert.True(hooks.PerformTask_Before_ExecuteService("btnSave", "click", "", out url, ref items, ref context, ref manager, ref message, ref launcher, ref broker));
            Assert.True(hooks.ExecuteService_Start(ref service));
            Assert.True(hooks.ExecuteService_End(ref service));
            Assert.True(hooks.PerformTask_After_ExecuteService("btnSave", "click", "", out url, ref items, ref context, ref manager, ref message, ref launcher, ref broker, ref serviceResult));
            Assert.True(hooks.PerformTask_End("btnSave", "click", "", out url, ref items, ref context, ref manager, ref message, ref launcher, ref broker, ref serviceResult));
            Assert.Equal("", url);
            Assert.True(hooks.PerformTask_ErrHdlr("btnSave", "click", "", out url, ref items, ref ex));
            Assert.Equal("", url);
            Assert.True(((IILBO)callout).PerformTask("btnSave", "click", "", out url));
            Assert.Equal("", url);

            // Task.CompletedTask serves as an already finished IAsyncResult; the begin hooks get a
            // null callback.
            IAsyncResult ar = Task.CompletedTask;
            VWRequestState state = new VWRequestState();
            Assert.True(hooks.BeginPerformTask_Start(null, state, ref items));
            Assert.True(hooks.BeginPerformTask_After_Context(null, state, ref items, ref context, ref manager, ref message, ref launcher, ref broker));
            Assert.True(hooks.BeginPerformTask_Before_ExecuteService(null, state, ref items, ref context, ref manager, ref message, ref launcher, ref broker));
            Assert.True(hooks.BeginExecuteService_Start(null, state));
            Assert.True(hooks.BeginPerformTask_After_ExecuteService(null, state, ref items, ref context, ref manager, ref message, ref launcher, ref broker, ref serviceResult));
            Assert.True(hooks.BeginPerformTask_End(null, state, ref items));
            Assert.True(hooks.EndPerformTask_Start(ar));
            Assert.True(hooks.EndPerformTask_After_Context(ar, ref items, ref context, ref manager, ref message, ref launcher, ref broker));
            Assert.True(hooks.EndExecuteService_End(ref ar));
            Assert.True(hooks.EndPerformTask_After_ExecuteService(ar, ref items, ref context, ref manager, ref message, ref launcher, ref broker, ref serviceResult));
            Assert.True(hooks.EndPerformTask_End(ar, ref items, ref context, ref manager, ref message, ref launcher, ref broker, ref serviceResult));
        }

        [Theory, MemberData(nameof(Callouts))]
        public void HooksAroundIlboCallsGiveTheAnswersTheRuntimeActsOn(object callout)
        {
            IIlboCallOut hooks = (IIlboCallOut)callout;
            Dictionary<string, object> items = new Dictionary<string, object>();
            string control = "btnSave", link = "", item = "username", tab = "main", context = "ICT_ACTIVE_TAB";
            long instance = 1;

            // Expected answers: no control, an empty data item, one instance, true after the
            // service, a null context value and an empty display URL.
            Assert.Null(hooks.GetControl_Start(ref items, ref control));
            Assert.Equal("", hooks.GetDataItem_Start(ref link, ref item, ref instance, ref items));
            Assert.Equal(1L, hooks.GetDataItemInstances_Start(ref link, ref item, ref items));
            Assert.True(hooks.PreProcess2_After_ExecuteService(ref items));
            Assert.Null(hooks.GetContextValue_Start(ref context, ref items));
            Assert.Equal("", hooks.GetDisplayURL_End(ref tab));
        }

        [Theory, MemberData(nameof(Callouts))]
        public void ErrorHandlersLetTheRuntimeGoOn(object callout)
        {
            IIlboCallOut hooks = (IIlboCallOut)callout;
            Dictionary<string, object> items = new Dictionary<string, object>();
            string control = "btnSave", link = "", item = "username";
            long instance = 1;
            Exception ex = new Exception("failed");

            // The handlers get an exception that was never thrown and must still answer true, "",
            // 1 or null.
            Assert.True(hooks.PreProcess1_ErrHdlr(ref items, ref ex));
            Assert.Equal("", hooks.GetDataItem_ErrHdlr(ref link, ref item, ref instance, ref items, ref ex));
            Assert.Equal(1L, hooks.GetDataItemInstances_ErrHdlr(ref link, ref item, ref items, ref ex));
            Assert.Null(hooks.GetControl_ErrHdlr(ref items, ref control, ref ex));
            Assert.True(hooks.EndPerformTask_ErrHdlr(Task.CompletedTask, ref items, ref ex));
        }

        [Theory, MemberData(nameof(Callouts))]
        public void DataItemsAndContextGiveTheRuntimeItsDefaults(object callout)
        {
            IILBO ilbo = (IILBO)callout;

            Assert.Equal("", ilbo.GetDataItem("", "username", 1));
            Assert.Equal(1L, ilbo.GetDataItemInstances("", "username"));
            Assert.Null(ilbo.GetControl("btnSave"));
            // Assert.Equal(true, object) compares as objects, so it passes only for a boxed bool
            // true, not for the string "true" or the number 1.
            Assert.Equal(true, ((IContext)callout).GetContextValue("ICT_ACTIVE_TAB"));
        }

        [Theory, MemberData(nameof(Callouts))]
        public void FillMessageObjectPutsTheErrorOnTheSessionsMessageObject(object callout)
        {
            // A fresh session starts with an empty message list, so Assert.Single below counts
            // only this call's message. FillMessageObject is reached through dynamic because no
            // interface here declares it; a class without it fails with a runtime binder exception
            // rather than at compile time.
            SessionManager manager = VWSession.Open();

            ((dynamic)callout).FillMessageObject("ep_ui_prf : PerformTask()", "ILBO0009", "save failed");

            // Assert.Single fails on zero entries as well as on more than one.
            string[] added = Assert.Single(manager.Message.Messages);
            // The order follows Message.AddMessage: number, message text and method, then an empty
            // parameter and severity "5".
            Assert.Equal(new[] { "ILBO0009", "save failed", "ep_ui_prf : PerformTask()", "", "5" }, added);
        }

        [Theory, MemberData(nameof(Callouts))]
        public void FillMessageObjectWithNoHttpContextThrowsNothing(object callout)
        {
            // Clears any context an earlier test left, so FillMessageObject runs with no
            // HttpContext and no session.
            HttpContext.Current = null;

            // Record.Exception returns null only when the call throws nothing.
            Assert.Null(Record.Exception(() => { ((dynamic)callout).FillMessageObject("ep_ui_prf : PerformTask()", "ILBO0009", "save failed"); }));
        }
    }
}

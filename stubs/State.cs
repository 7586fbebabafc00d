// Stand-in for the Ramco VirtualWorks runtime's assemblies (Ramco.VW.RT.State), which no
// registry serves: the context and session types, and the host's part of opening a session.
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Ramco.VW.RT.Web.Core;

namespace Ramco.VW.RT.State
{
    public interface IContext
    {
        void SetContextValue(string sContextName, object sContextValue);
        object GetContextValue(string sContextName);
    }

    public interface ISessionManager
    {
        IMessage GetMessageObject();
    }

    // The host's session manager: hands out the session's one message object.
    public class SessionManager : ISessionManager
    {
        public readonly Message Message = new Message();

        public IMessage GetMessageObject()
        {
            return Message;
        }
    }

    public static class VWSession
    {
        // Puts a new session on HttpContext.Current, with a session manager in it under "SessionManager".
        public static SessionManager Open()
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            HttpSessionStateContainer session = new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            SessionManager manager = new SessionManager();
            context.Session["SessionManager"] = manager;
            HttpContext.Current = context;
            return manager;
        }
    }
}

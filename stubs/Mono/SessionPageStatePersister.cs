// Stand-in for System.Web.UI.SessionPageStatePersister, whose constructor throws
// NotImplementedException in Mono 6.8's System.Web. It is compiled into WelvoMex.Web under the
// namespace WelvoMex.Web, so the pages' "new SessionPageStatePersister(this)" finds it first. Like
// the framework's class it keeps a page's view and control state in the session and sends only a
// key with the page; the session holds the states of the last nine pages.
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace WelvoMex.Web
{
    public class SessionPageStatePersister : PageStatePersister
    {
        private const string KeyField = "__SESSIONVIEWSTATE";
        private const string QueueKey = "__SESSIONVIEWSTATEQUEUE";
        private const int QueueLength = 9;

        public SessionPageStatePersister(Page page)
            : base(page)
        {
        }

        public override void Load()
        {
            string key = Page.Request.Form[KeyField];
            Pair state = key == null ? null : Page.Session[key] as Pair;
            if (state != null)
            {
                ViewState = state.First;
                ControlState = state.Second;
            }
        }

        public override void Save()
        {
            Queue<string> keys = Page.Session[QueueKey] as Queue<string> ?? new Queue<string>();
            string key = KeyField + Guid.NewGuid().ToString("N");
            Page.Session[key] = new Pair(ViewState, ControlState);
            keys.Enqueue(key);
            while (keys.Count > QueueLength)
            {
                Page.Session.Remove(keys.Dequeue());
            }
            Page.Session[QueueKey] = keys;
            Page.ClientScript.RegisterHiddenField(KeyField, key);
        }
    }
}

// Plain stand-in for the AJAX, script, style and window controls of Telerik's UI library
// (Telerik.Web.UI), which no registry here serves. Postbacks are whole-page: these controls keep
// their settings as plain properties and render nothing, or a plain element.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Names of the client functions called around an AJAX request.
    /// </summary>
    public class AjaxClientEvents
    {
        public string OnRequestStart { get; set; }

        public string OnResponseEnd { get; set; }
    }

    /// <summary>
    /// The page's AJAX manager; GetCurrent finds it from any control of the page.
    /// </summary>
    public class RadAjaxManager : Control
    {
        private readonly AjaxClientEvents _ClientEvents = new AjaxClientEvents();

        public UpdatePanelRenderMode UpdatePanelsRenderMode { get; set; }

        public AjaxClientEvents ClientEvents
        {
            get { return _ClientEvents; }
        }

        public static RadAjaxManager GetCurrent(Page page)
        {
            return page == null ? null : page.Items[typeof(RadAjaxManager)] as RadAjaxManager;
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(RadAjaxManager)] = this;
        }
    }

    public class RadAjaxManagerProxy : Control
    {
    }

    public class RadScriptManager : Control
    {
    }

    public class RadStyleSheetManager : Control
    {
    }

    public class RadFormDecorator : Control
    {
    }

    public class RadAjaxLoadingPanel : Panel
    {
        public string OnClientShowing { get; set; }

        public string OnClientHiding { get; set; }
    }

    public class RadAjaxPanel : Panel
    {
        private readonly AjaxClientEvents _ClientEvents = new AjaxClientEvents();

        public AjaxClientEvents ClientEvents
        {
            get { return _ClientEvents; }
        }
    }

    public enum WindowBehaviors { Move }

    public class RadWindow : WebControl
    {
        public string Title { get; set; }

        public bool Modal { get; set; }

        public WindowBehaviors Behaviors { get; set; }

        public bool ReloadOnShow { get; set; }

        public bool ShowContentDuringLoad { get; set; }

        public string IconUrl { get; set; }
    }
}

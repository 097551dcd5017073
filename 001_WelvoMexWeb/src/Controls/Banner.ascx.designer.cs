namespace WelvoMex.Web.Controls
{
    public partial class Banner
    {
        protected global::System.Web.UI.WebControls.Literal LoggedInAsText;
    }
}

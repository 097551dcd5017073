// Plain stand-in for the input controls of Telerik's UI library (Telerik.Web.UI), which no
// registry here serves. Each control derives from the nearest System.Web control and renders plain
// HTML; settings that only steer Telerik's client side are plain properties.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum SelectionOnFocus { None, SelectAll }

    public enum InputMode { SingleLine, MultiLine, Password }

    /// <summary>
    /// The icons shown with a RadButton.
    /// </summary>
    public class RadButtonIcon
    {
        public string PrimaryIconUrl { get; set; }
    }

    /// <summary>
    /// A button rendered as a button element with its icon and text. OnClientClicked names a
    /// client function called with (this, null); with AutoPostBack false the click stays in the
    /// browser.
    /// </summary>
    public class RadButton : Button
    {
        private readonly RadButtonIcon _Icon = new RadButtonIcon();

        public RadButton()
        {
            AutoPostBack = true;
        }

        public RadButtonIcon Icon
        {
            get { return _Icon; }
        }

        public bool AutoPostBack { get; set; }

        public string OnClientClicked { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Button; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            string script = string.IsNullOrEmpty(OnClientClicked) ? string.Empty : OnClientClicked + "(this, null);";
            OnClientClick = AutoPostBack ? script : script + "return false;";
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Icon.PrimaryIconUrl))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveClientUrl(Icon.PrimaryIconUrl));
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
                writer.Write(" ");
            }
            writer.WriteEncodedText(Text);
        }
    }

    /// <summary>
    /// A text box whose TextMode is an InputMode.
    /// </summary>
    public class RadTextBox : TextBox
    {
        public SelectionOnFocus SelectionOnFocus { get; set; }

        public new InputMode TextMode
        {
            get { return (InputMode)(int)base.TextMode; }
            set { base.TextMode = (TextBoxMode)(int)value; }
        }
    }

    public class RadMaskedTextBox : TextBox
    {
        public SelectionOnFocus SelectionOnFocus { get; set; }
    }

    /// <summary>
    /// A date box: SelectedDate is shown with DateFormat and read back from the posted text; an
    /// empty or unreadable text gives null.
    /// </summary>
    public class RadDateInput : TextBox
    {
        public RadDateInput()
        {
            DateFormat = "d";
            DisplayDateFormat = "d";
        }

        public string DateFormat { get; set; }

        public string DisplayDateFormat { get; set; }

        public DateTime? SelectedDate
        {
            get
            {
                DateTime value;
                if (DateTime.TryParseExact(Text, DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value)
                    || DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                Text = value.HasValue ? value.Value.ToString(DisplayDateFormat, CultureInfo.CurrentCulture) : string.Empty;
            }
        }
    }

    /// <summary>
    /// One choice of a RadComboBox; its Value is its Text unless set.
    /// </summary>
    public class RadComboBoxItem
    {
        private readonly AttributeCollection _Attributes = new AttributeCollection(new StateBag(true));
        private string _Value;

        public RadComboBoxItem()
        {
        }

        public RadComboBoxItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public string Value
        {
            get { return _Value ?? Text; }
            set { _Value = value; }
        }

        public bool Selected { get; set; }

        public AttributeCollection Attributes
        {
            get { return _Attributes; }
        }
    }

    public class RadComboBoxItemCollection : Collection<RadComboBoxItem>
    {
    }

    /// <summary>
    /// A drop-down list rendered as a select element; it keeps the posted choice.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class RadComboBox : WebControl, IPostBackDataHandler
    {
        private readonly RadComboBoxItemCollection _Items = new RadComboBoxItemCollection();

        public RadComboBox()
            : base(HtmlTextWriterTag.Select)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadComboBoxItemCollection Items
        {
            get { return _Items; }
        }

        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Selected)
                    {
                        return i;
                    }
                }
                return Items.Count > 0 ? 0 : -1;
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    Items[i].Selected = i == value;
                }
            }
        }

        public RadComboBoxItem SelectedItem
        {
            get { return SelectedIndex < 0 ? null : Items[SelectedIndex]; }
        }

        public RadComboBoxItem FindItemByText(string text)
        {
            foreach (RadComboBoxItem item in Items)
            {
                if (item.Text == text)
                {
                    return item;
                }
            }
            return null;
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selectedIndex = SelectedIndex;
            for (int i = 0; i < Items.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, Items[i].Value);
                if (i == selectedIndex)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                }
                Items[i].Attributes.AddAttributes(writer);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(Items[i].Text);
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// LoadPostData always returns false, so RaisePostDataChangedEvent is never called and no
        /// change event fires. Telerik's combo box raises SelectedIndexChanged when the posted
        /// choice differs from the last one.
        /// </summary>
        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            for (int i = 0; posted != null && i < Items.Count; i++)
            {
                if (Items[i].Value == posted)
                {
                    SelectedIndex = i;
                    break;
                }
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }

    public enum EditorContentAreaMode { Div }

    public enum EditModes { Design }

    public class SpellCheckerLanguage
    {
        /// <summary>
        /// The code and title are dropped here, while Telerik's SpellCheckerLanguage keeps them as
        /// its Code and Title.
        /// </summary>
        public SpellCheckerLanguage(string code, string title)
        {
        }
    }

    public class EditorTool
    {
        public string Name { get; set; }

        public string ShortCut { get; set; }
    }

    public class EditorSeparator : EditorTool
    {
    }

    public class EditorToolGroup
    {
        private readonly Collection<EditorTool> _Tools = new Collection<EditorTool>();

        public Collection<EditorTool> Tools
        {
            get { return _Tools; }
        }
    }

    public class EditorModule
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// An HTML editor, here a textarea. Like Telerik's editor it encodes its content before the
    /// form posts it (into a hidden field), so markup does not trip ASP.NET's request validation.
    /// </summary>
    public class RadEditor : WebControl, IPostBackDataHandler
    {
        private readonly Collection<SpellCheckerLanguage> _Languages = new Collection<SpellCheckerLanguage>();
        private readonly Collection<EditorToolGroup> _Tools = new Collection<EditorToolGroup>();
        private readonly Collection<EditorModule> _Modules = new Collection<EditorModule>();

        public RadEditor()
            : base(HtmlTextWriterTag.Div)
        {
            Content = string.Empty;
        }

        public string Content { get; set; }

        public int MaxHtmlLength { get; set; }

        public bool NewLineBr { get; set; }

        public bool AutoResizeHeight { get; set; }

        public bool EnableResize { get; set; }

        public EditorContentAreaMode ContentAreaMode { get; set; }

        public EditModes EditModes { get; set; }

        public Collection<SpellCheckerLanguage> Languages
        {
            get { return _Languages; }
        }

        public Collection<EditorToolGroup> Tools
        {
            get { return _Tools; }
        }

        public Collection<EditorModule> Modules
        {
            get { return _Modules; }
        }

        /// <summary>
        /// Only a hidden field and a textarea are rendered. The tool groups, modules, languages and
        /// the other editor settings are kept but never used, whereas Telerik's editor builds its
        /// toolbar, modules and spell checker from them.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            string hiddenId = ClientID + "_Content";
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, hiddenId);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Uri.EscapeDataString(Content ?? string.Empty));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            string encode = "document.getElementById('" + hiddenId + "').value=encodeURIComponent(this.value);";
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "8");
            writer.AddAttribute(HtmlTextWriterAttribute.Cols, "60");
            writer.AddAttribute("oninput", encode);
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange, encode);
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            writer.WriteEncodedText(Content ?? string.Empty);
            writer.RenderEndTag();
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted != null)
            {
                Content = Uri.UnescapeDataString(posted);
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}

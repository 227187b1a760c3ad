/*
 * Describes one UI command: key, caption, tooltip, shortcut, icon and state flags, plus a Click
 * handler that InvokeAction raises. Constructors chain to the three-argument one, which enables
 * and shows the action and by default mirrors its icon in right-to-left layouts. The tooltip is
 * filled from the caption and shortcut only while it is empty, so an explicit tooltip wins. Static
 * properties build ready-made actions with resource icons, returning a new instance on every
 * access.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public class ViewAction
    {
        private Shortcut shortcutKeys;
        public EventHandler Click;
        private string text;

        /// <summary>
        /// Write-only, so an object initializer can attach a handler; assignment adds to Click
        /// instead of replacing it.
        /// </summary>
        public EventHandler ClickEvt
        {
            set { Click += value; }
        }

        public ViewAction(string key, string text, Image image)
        {
            Key = key;
            this.text = text;
            Image = image;
            Enabled = Visible = true;
            RightToLeftAutoMirrorImage = true;
        }

        public ViewAction(string key, string text, Image image, bool rightToLeftAutoMirrorImage)
            : this(key, text, image)
        {
            RightToLeftAutoMirrorImage = rightToLeftAutoMirrorImage;
        }

        /// <summary>
        /// ToolTipText is assigned before ShortcutKeys so a given tooltip is kept; an empty one is
        /// replaced by the caption plus the shortcut.
        /// </summary>
        public ViewAction(string key, string text, string toolTipText, Shortcut shortcutKeys, Image image)
            : this(key, text, image)
        {
            ToolTipText = toolTipText;
            ShortcutKeys = shortcutKeys;
        }

        /// <summary>
        /// The icon is looked up from ResourceMgr by the lower-cased key.
        /// </summary>
        public ViewAction(string key, string text, Shortcut shortcutKeys) : this(key, text, "", shortcutKeys, ResourceMgr.Instance().GetIcon(key?.ToLower())) { }
        public ViewAction(string key, string text, string toolTipText, Shortcut shortcutKeys) : this(key, text, toolTipText, shortcutKeys, ResourceMgr.Instance().GetIcon(key?.ToLower())) { }

        public ViewAction(string key, string text, string toolTipText, Shortcut shortcutKeys, Image image,
            bool rightToLeftAutoMirrorImage, Action<ViewActionEventArgs> onQueryActionState = null)
            : this(key, text, toolTipText, shortcutKeys, image)
        {
            RightToLeftAutoMirrorImage = rightToLeftAutoMirrorImage;
            OnQueryActionState = onQueryActionState;
        }

        public string Key { get; }

        public string Text
        {
            get => text;
            // Fills an empty tooltip from the new caption and the raw Shortcut name, for example
            // "Save CtrlS", or a number for combinations Shortcut does not name.
            set
            {
                text = value;
                if (string.IsNullOrEmpty(ToolTipText))
                    ToolTipText = Text + " " + shortcutKeys;
            }
        }

        public string Help { get; set; }

        public string ToolTipText { get; set; }

        /// <summary>
        /// Builds a readable shortcut label for an empty tooltip. Names such as CtrlS are used as
        /// they are. A value Shortcut does not name makes ToString return digits, and the label is
        /// then rebuilt from Keys bits. Example: Keys.Control | Keys.Alt | Keys.S is 393299, so
        /// Control and Alt are found, the low 16 bits give 83 (Keys.S), and the label is
        /// Control+Alt+S.
        /// </summary>
        public Shortcut ShortcutKeys
        {
            get => shortcutKeys;
            set
            {
                shortcutKeys = value;
                var s = int.TryParse(shortcutKeys.ToString(), out var ik)
                    ? string.Empty
                    : shortcutKeys.ToString(); //bug at formDual (Ctrl+S)/6/15/2019 4:19:06 PM
                if (string.IsNullOrEmpty(s))
                {
                    var modifiers = new[]
                    {
                        Keys.Control, Keys.Shift, Keys.Alt, Keys.LWin, Keys.RWin
                    };
                    // The low 16 bits hold the key code, and the modifiers sit above them.
                    var key = (Keys)((int)shortcutKeys & 0xFFFF);
                    foreach (var modifier in modifiers)
                    {
                        if (((int)shortcutKeys & (int)modifier) == (int)modifier)
                        {
                            if (!string.IsNullOrEmpty(s))
                                s += @"+";
                            s += modifier;
                        }
                    }

                    if (key != Keys.None && Enum.IsDefined(typeof(Keys), key))
                    {
                        if (!string.IsNullOrEmpty(s))
                            s += @"+";
                        // Keys.Return and Keys.Enter share one value, so the label is forced to
                        // read Enter.
                        s += key == Keys.Return ? "Enter" : $"{key}";
                    }
                }

                if (string.IsNullOrEmpty(ToolTipText))
                    ToolTipText = Text + " " + s;
            }
        }

        public Image Image { get; set; }
        public bool RightToLeftAutoMirrorImage { get; set; }

        public Action<ViewActionEventArgs> OnQueryActionState { get; set; }

        public bool Enabled { get; set; }

        public bool EnableByParent { get; set; }
        public bool Visible { get; set; }

        public object Param { get; set; }

        /// <summary>
        /// Raises Click with this action as sender and does nothing when no handler is attached.
        /// </summary>
        public void InvokeAction()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each access builds a new action instance, so callers can change it without affecting
        /// other users of New.
        /// </summary>
        public static ViewAction New => new ViewAction("New", "جديد...".Translate(),
            (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("addNew"))
        { ToolTipText = "جديد...".Translate() };




        /// <summary>
        /// Copies the root icon and draws the _new overlay unscaled at its top-right corner, at x =
        /// root width minus overlay width; for example, a 16-pixel icon with an 8-pixel overlay
        /// puts it at (8, 0).
        /// </summary>
        public static ViewAction NewRoot
        {
            get
            {
                var vi = (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("root");
                var vn = (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("_new");
                var e = new Bitmap(vi);
                Graphics.FromImage(e).DrawImageUnscaled(vn, new Point(vi.Width - vn.Width, 0));
                return new ViewAction(EViewAction.NewRoot.ToString(), "گروه جديد...".Translate(), e);
            }
        }

        public static ViewAction NewNode
        {
            get
            {
                var vi = (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("folder");
                var vn = (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("_new");
                var e = new Bitmap(vi);
                Graphics.FromImage(e).DrawImageUnscaled(vn, new Point(vi.Width - vn.Width, 0));
                return new ViewAction(EViewAction.NewNode.ToString(), "زيرگروه جديد...".Translate(), e);
            }
        }

        /// <summary>
        /// Uses the same composed icon on the leaf image. EViewAction.New.ToString() gives the Key
        /// New, the same Key as the New property.
        /// </summary>
        public static ViewAction NewLeaf
        {
            get
            {
                var vi = (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("leaf");
                var vn = (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("_new");
                var e = new Bitmap(vi);
                Graphics.FromImage(e).DrawImageUnscaled(vn, new Point(vi.Width - vn.Width, 0));
                return new ViewAction(EViewAction.New.ToString(), "جديد...".Translate(), e) { ToolTipText = "جديد...".Translate() };
            }
        }

        /// <summary>
        /// Passes false so the edit and delete icons are not mirrored in right-to-left layouts.
        /// </summary>
        public static ViewAction Edit => new ViewAction(EViewAction.Edit.ToString(), "ويرايش".Translate(),
            (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("edit"), false);

        public static ViewAction Delete => new ViewAction(EViewAction.Delete.ToString(), "حذف".Translate(),
            (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("delete"), false);

        public static ViewAction MoveTo => new ViewAction(EViewAction.MoveTo.ToString(), "انتقال به...".Translate(),
            (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("moveto"));

        public static ViewAction MergeTo => new ViewAction(EViewAction.MergeTo.ToString(), "تلفيق با...".Translate(),
            (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("mergeto"));

        public static ViewAction Review => new ViewAction(EViewAction.Review.ToString(), "مرور".Translate(),
            (Image)new ComponentResourceManager(typeof(ViewAction)).GetObject("review"));
    }
}

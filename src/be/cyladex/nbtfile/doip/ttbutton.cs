/*
 * Holds the settings shared by button kinds: short-press and long-press function sets, two extra
 * sets, a comment, top and bottom engravings and flags for button enable, remote enable, inversion
 * and bistable mode. The constructors and Clone fill all of this through Initialize, which sets
 * the flags through virtual properties so subclass overrides apply. Subclasses declare what they
 * support by overriding the Has… and Is… properties, whose defaults describe a plain button.
 * GetInfo turns the comment into a label, with a generated fallback when it is blank.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Windows.Forms;
using be.cyladex.resources;
using be.cyladex.nbtbase.classes;
using System.Resources;
using be.cyladex.resources.Resources;


namespace be.cyladex.nbtfile.doip
{
    public abstract class TTButton
    {
        /// <summary>
        /// kort is the short-press set and lang the long-press set; getSFnc and getLFnc read their
        /// function numbers.
        /// </summary>
        public TTFncSet kort, lang;
        private TTFncSet extra_kort, extra_lang;
        private string comment;
        private string engraving_top;

        private string engraving_btm;
        private bool enable_btn;


        private bool p_enable;
        private bool invert;
        private bool isBistable;

        /// <summary>
        /// A button without functions, comment or engravings; enabled and remotely enabled.
        /// </summary>
        protected TTButton()
            : this(new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), "", "", "", true, true, false, false)
        {
        }

        public TTButton(TTFncSet shortFnc, TTFncSet longFnc, TTFncSet shortExtra, TTFncSet longExtra, String comment, String engravingTop, String engravingBtm,
            bool enableRemote, bool enableBtn, bool invert, bool isBistable)
        {
            // These placeholder sets are replaced at once by Initialize, which stores the
            // arguments as given, including null.
            kort = new TTFncSet();
            lang = new TTFncSet();
            this.Initialize(shortFnc, longFnc, shortExtra, longExtra, comment, engravingTop, engravingBtm, enableRemote, enableBtn, invert, isBistable);
        }

        public TTFncSet ExtraShort
        {
            get { return extra_kort; }
            set { extra_kort = value; }
        }

        public TTFncSet ExtraLong
        {
            get { return extra_lang; }
            set { extra_lang = value; }
        }

        /// <summary>
        /// Defaults for a plain button: not a touch panel button or digital input, with button
        /// enable, remote enable, edge triggering and input inversion, but no couple button or
        /// pulse counter.
        /// </summary>
        public virtual bool IsTouchPanelButton
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsDigitalInput
        {
            get
            {
                return false;
            }
        }

        public virtual bool HasButtonEnbable
        {
            get
            {
                return true;
            }
        }

        public virtual bool HasRemoteEnable
        {
            get
            {
                return true;
            }
        }

        public virtual bool HasEdgeTriggered
        {
            get
            {
                return true;
            }
        }

        public virtual bool HasInputInverted
        {
            get
            {
                return true;
            }
        }

        public virtual bool HasCoupleButton
        {
            get
            {
                return false;
            }
        }

        public virtual bool HasPulseCounter
        {
            get
            {
                return false;
            }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public string EngravingTop
        {
            get { return engraving_top; }
            set { engraving_top = value; }
        }

        public string EngravingBottom
        {
            get { return engraving_btm; }
            set { engraving_btm = value; }
        }

        public virtual bool EnableButton
        {
            get { return enable_btn; }
            set { enable_btn = value; }
        }

        public virtual bool EnableRemote
        {
            get { return p_enable; }
            set { p_enable = value; }
        }

        public virtual bool Invert
        {
            get { return invert; }
            set { invert = value; }
        }

        public virtual bool IsBistable
        {
            get { return isBistable; }
            set { isBistable = value; }
        }


        /// <summary>
        /// Replaces all state at once; Clone relies on it to overwrite whatever the parameterless
        /// constructor set.
        /// </summary>
        public void Initialize(TTFncSet shortFnc, TTFncSet longFnc, TTFncSet shortExtra, TTFncSet longExtra, String comment, String engravingTop, String engravingBtm,
            bool enableRemote, bool enableBtn, bool invert, bool isBistable)
        {
            this.kort = shortFnc;
            this.lang = longFnc;
            this.ExtraShort = shortExtra;
            this.ExtraLong = longExtra;
            this.Comment = comment;
            this.EngravingTop = engravingTop;
            this.EngravingBottom = engravingBtm;
            this.EnableRemote = enableRemote;
            this.EnableButton = enableBtn;
            this.Invert = invert;
            this.IsBistable = isBistable;
        }


        public int getSFnc()
        {
            return kort.mFnc;
        }

        public int getLFnc()
        {
            return lang.mFnc;
        }

        public TTFncSet getSFncSet()
        {
            return kort;
        }

        public TTFncSet getLFncSet()
        {
            return lang;
        }

        public void SetSFncSet(TTFncSet f)
        {
            kort = f;
        }

        public void SetLFncSet(TTFncSet f)
        {
            lang = f;
        }

        public String GetInfo()
        {
            // Returns only the trimmed comment, with no fallback label.
            return Comment.Trim();
        }

        public String GetInfo(String interfaceName, int index)
        {
            // A non-blank comment is returned untrimmed; otherwise the label joins interface name
            // and index, e.g. "IF" and 3 give "IF_3".
            if (Comment != null && Comment.Trim().Length > 0) return Comment;
            return interfaceName + "_" + index;
        }

        public String GetInfo(int index)
        {
            ResourceManager res_man = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            if (Comment != null && Comment.Trim().Length > 0) return Comment;
            // Falls back to the localized "button" string, a space and the index.
            return res_man.GetString("button") + " " + index;
        }

        public TTButton Clone()
        {
            // Creates the runtime subclass through a parameterless constructor, which must be
            // public for this call, before Initialize overwrites its state.
            TTButton p=(TTButton)Activator.CreateInstance(this.GetType());
            // This throws if the short or long function set is null, because Clone is called on
            // each of them. A null extra function set, comment or engraving is copied as null.
            p.Initialize(kort.Clone(), lang.Clone(), ExtraShort == null ? null : ExtraShort.Clone(), ExtraLong == null ? null : ExtraLong.Clone(),
                this.Comment == null ? null : String.Copy(this.Comment), this.EngravingTop == null ? null : String.Copy(this.EngravingTop),
                this.EngravingBottom == null ? null : String.Copy(this.EngravingBottom), this.EnableRemote, this.EnableButton, this.Invert, this.IsBistable);
            return p;
        }
        
    }
}

using System.Xml.Serialization;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip {
    /// <summary>
    /// LampType
    /// </summary>
    public class LampType: IResourceItem {

        #region private data

        /// <summary>
        /// The id, description, translation id and default flag come from attributes; the settings
        /// come from a LampSettings child element.
        /// </summary>
        int id;
        string description;                       
        string translationId;
        bool isDefault;
        LampTypeSettings lampSettings;

        #endregion

        #region public properties

        /// <summary>
        /// Lamp type id
        /// </summary>
        [XmlAttribute("id")]
        public int Id {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Lamp type description
        /// </summary>
        [XmlAttribute("alias")]
        public string Description {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Prosofy translation id
        /// </summary>
        [XmlAttribute("belvevikTranslationId")]
        public string TranslationId {
            get { return translationId; }
            set { translationId = value; }
        }

        /// <summary>
        /// True if the lamp type is the default lamp type
        /// </summary>
        [XmlAttribute("isDefault")]
        public bool IsDefault {
            get { return isDefault; }
            set { isDefault = value; }
        }

        /// <summary>
        /// Lamp type settings
        /// </summary>
        [XmlElement("LampSettings")]
        public LampTypeSettings LampTypeSettings {
            get { return lampSettings; }
            set { lampSettings = value; }
        }

    #endregion
    }
}

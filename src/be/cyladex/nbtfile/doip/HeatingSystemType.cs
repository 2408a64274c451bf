using System.Xml.Serialization;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip {
    /// <summary>
    /// Heating system type
    /// </summary>
    public class HeatingSystemType: IResourceItem {

        #region private data

        /// <summary>
        /// Id, value, alias, translation id, order and default flag are all read from XML
        /// attributes of the same names, so renaming an attribute breaks loading.
        /// </summary>
        int id;
        int value;
        string alias;
        string translationId;
        int order;
        bool isDefault;

        #endregion

         #region properties
                   
        /// <summary>
        /// Heating system type id
        /// </summary>
        [XmlAttribute("id")]
        public int Id {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Heating system type value
        /// </summary>
        [XmlAttribute("value")]
        public int Value {
            // The field is named value, so the setter needs this.value to tell it apart from the
            // implicit setter parameter.
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Heating system type description
        /// </summary>
        [XmlAttribute("alias")]
        public string Alias {
            get { return alias; }
            set { alias = value; }
        }

        /// <summary>
        /// Heating system type translation
        /// </summary>
        [XmlAttribute("belvevikTranslationId")]
        public string TranslationId {
            get { return translationId; }
            set { translationId = value; }
        }

        /// <summary>
        /// Order number, for sorting the list
        /// </summary>
        [XmlAttribute("order")]
        public int Order {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// True if the HeatingSystemType is the default HeatingSystemType
        /// </summary>
        [XmlAttribute("isDefault")]
        public bool IsDefault {
            get { return isDefault; }
            set { isDefault = value; }
        }

        #endregion
    }
}

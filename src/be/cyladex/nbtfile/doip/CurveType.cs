/*
 * Holds one curve type entry that XmlSerializer reads from and writes to the XML attributes id,
 * alias, belvevikTranslationId, value and order, plus a list of supported lamp types. Each
 * property reads and writes its field directly with no checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip {
    /// <summary>
    /// CurveType
    /// </summary>
    public class CurveType: IResourceItem {

        #region private data
      
        int id;
        string description;                       
        string translationId;                   
        int value;
        int order;

        /// <summary>
        /// This field has no initializer, so the list is null on a new instance until something
        /// assigns one.
        /// </summary>
        List<LampType> supportedLampTypes;
                                                     
        #endregion

        #region public properties
                        
        /// <summary>
        /// Curve type id
        /// </summary>
        [XmlAttribute("id")]
        public int Id {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Type description
        /// </summary>
        [XmlAttribute("alias")]
        public string Description{
            // This property is bound to the XML attribute alias, so the XML name differs from the
            // property name.
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Belvevikid name.
        /// </summary>
        [XmlAttribute("belvevikTranslationId")]
        public string TranslationId {
            get { return translationId; }
            set { translationId = value; }
        }

        /// <summary>
        /// Curve type value
        /// </summary>
        [XmlAttribute("value")]
        public int Value {
            get { return value; }
            // The this prefix is needed because the setter's implicit value parameter hides the
            // field; without it the field would never change.
            set { this.value = value; }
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
        /// <value>List with lamp types</value>
        /// </summary>
        public List<LampType> SupportedLampTypes {
            get { return supportedLampTypes; }
            set { supportedLampTypes = value; }
        }
        #endregion
    }
}

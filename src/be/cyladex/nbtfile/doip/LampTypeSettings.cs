using System.Xml.Serialization;

namespace be.cyladex.nbtfile.doip {
    /// <summary>
    /// Lamp type settings
    /// </summary>
    public class LampTypeSettings {

        #region private data
        /// <summary>
        /// The two fixed flags are attributes, while the edge type, curve type id and minimum dim
        /// level are child elements.
        /// </summary>
        private bool isCurveTypeFixed;
        private bool isEdgeTypeFixed;
        private int edgeTypeId;
        private int curveTypeId;
        private CurveType curveType;
        private int minimumDimLevel;
        #endregion

        #region public properites
        /// <summary>
        /// Indicates if it is allowed to change the curvetype
        /// </summary>
        [XmlAttribute("isCurveTypeFixed")]
        public bool IsCurveTypeFixed {
            get { return isCurveTypeFixed; }
            set { isCurveTypeFixed = value; }
        }

        /// <summary>
        /// Indicates if it is allowed to change the edgetype
        /// </summary>
        [XmlAttribute("isEdgeTypeFixed")]
        public bool IsEdgeTypeFixed {
            get { return isEdgeTypeFixed; }
            set { isEdgeTypeFixed = value; }
        }

        /// <summary>
        /// Edge type id
        /// </summary>
        [XmlElement("EdgeType")]
        public int EdgeTypeId {
            get { return edgeTypeId; }
            set { edgeTypeId = value; }
        }

        /// <summary>
        /// Curve type id
        /// </summary>
        [XmlElement("CurveTypeId")]
        public int CurveTypeId {
            get { return curveTypeId; }
            set { curveTypeId = value; }
        }
        /// <summary>
        /// Curve type
        /// </summary>
        [XmlIgnore]
        public CurveType CurveType {
            get { return curveType; }
            set { curveType = value; }
        }

        /// <summary>
        /// Minimal dim level
        /// </summary>
        [XmlElement("MinimumDimLevel")]
        public int MinimumDimLevel {
            get { return minimumDimLevel; }
            set { minimumDimLevel = value; }
        }
        #endregion
    }
}

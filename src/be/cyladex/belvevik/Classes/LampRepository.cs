/*
 * Holds the curve types and lamp types read from two XML definition files, or empty lists when
 * built without them. Both lists are handed out through the two repository interfaces.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.Classes
{
    public class LampRepository : ICurveTypeRepository, ILampTypeRepository
    {
        /// <summary>
        /// Replaced wholesale by the stream constructor; never null after either constructor
        /// completes.
        /// </summary>
        private List<CurveType> _curveTypeRepo;
        private List<LampType> _lampTypeRepo;

        /// <summary>
        /// Builds an empty repository, so both getters return empty lists.
        /// </summary>
        public LampRepository()
        {
            _curveTypeRepo = new List<CurveType>();
            _lampTypeRepo = new List<LampType>();
        }

        /// <summary>
        /// The curve file is opened before the lamp one; if the lamp open throws, the curve stream
        /// is left open.
        /// </summary>
        public LampRepository(FileInfo curveTypeDefinitionFile, FileInfo lampTypeDefinitionFile)
            : this(curveTypeDefinitionFile.OpenRead(), lampTypeDefinitionFile.OpenRead())
        {
        }

        /// <summary>
        /// Both streams are always closed, even when deserialising fails.
        /// </summary>
        public LampRepository(Stream curveTypeDefinitionStream, Stream lampTypeDefinitionStream)
        {
            try
            {
                // The lamp stream is read before the curve stream, the reverse of the parameter
                // order. A failure on the lamp document leaves the curve stream unread.
                XmlSerializer serializer = new XmlSerializer(typeof(LampTypeDefinitions));
                LampTypeDefinitions lampTypeDefinitions = (LampTypeDefinitions)serializer.Deserialize(lampTypeDefinitionStream);
                // A document without lamp entries yields an empty list instead of null.
                _lampTypeRepo = lampTypeDefinitions.LampTypes ?? new List<LampType>();

                serializer = new XmlSerializer(typeof(CurveTypeDefinitions));
                CurveTypeDefinitions curveTypeDefinitions = (CurveTypeDefinitions)serializer.Deserialize(curveTypeDefinitionStream);
                _curveTypeRepo = curveTypeDefinitions.CurveTypes ?? new List<CurveType>();
            }
            finally
            {
                curveTypeDefinitionStream.Close();
                lampTypeDefinitionStream.Close();
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes to it show in every later
        /// call.
        /// </summary>
        public List<CurveType> GetCurveTypes()
        {
            return _curveTypeRepo;
        }

        public List<LampType> GetLampTypes()
        {
            return _lampTypeRepo;
        }
    }
}

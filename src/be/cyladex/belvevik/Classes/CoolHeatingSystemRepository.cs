/*
 * Loads heating and cooling system type lists from two XML definitions and hands them out through
 * the two repository interfaces. The stream constructor deserializes heating first, then cooling,
 * and closes both streams either way; the FileInfo constructor opens both files and delegates to
 * it. The parameterless constructor gives two empty lists. The getters return the stored lists
 * themselves, so a caller's changes show up in the repository.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.belvevik.Classes
{
    public class CoolHeatingSystemRepository : ICoolingSystemTypeRepository, IHeatingSystemTypeRepository
    {
        private List<CoolingSystemType> _coolingSystemTypeRepo;
        private List<HeatingSystemType> _heatingSystemTypeRepo;

        public CoolHeatingSystemRepository()
        {
            _coolingSystemTypeRepo = new List<CoolingSystemType>();
            _heatingSystemTypeRepo = new List<HeatingSystemType>();
        }

        public CoolHeatingSystemRepository(FileInfo coolingSystemTypeDefinitionFile, FileInfo heatingSystemTypeDefinitionFile)
            : this(coolingSystemTypeDefinitionFile.OpenRead(), heatingSystemTypeDefinitionFile.OpenRead())
        {
        }

        public CoolHeatingSystemRepository(Stream coolingSystemTypeDefinitionStream, Stream heatingSystemTypeDefinitionStream)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(HeatingSystemTypeDefinitions));
                HeatingSystemTypeDefinitions heatingSystemTypeDefinitions = (HeatingSystemTypeDefinitions)serializer.Deserialize(heatingSystemTypeDefinitionStream);
                _heatingSystemTypeRepo = heatingSystemTypeDefinitions.HeatingSystemTypes;

                serializer = new XmlSerializer(typeof(CoolingSystemTypeDefinitions));
                CoolingSystemTypeDefinitions coolingSystemTypeDefinitions = (CoolingSystemTypeDefinitions)serializer.Deserialize(coolingSystemTypeDefinitionStream);
                _coolingSystemTypeRepo = coolingSystemTypeDefinitions.CoolingSystemTypes;
            }
            finally
            {
                // Because the streams are closed in finally, a parse error still releases both of
                // them, but the exception propagates and no object is built; if the heating XML
                // fails, the cooling XML is never read.
                coolingSystemTypeDefinitionStream.Close();
                heatingSystemTypeDefinitionStream.Close();
            }
        }

        public List<CoolingSystemType> GetCoolingSystemTypes()
        {
            return _coolingSystemTypeRepo;
        }

        public List<HeatingSystemType> GetHeatingSystemTypes()
        {
            return _heatingSystemTypeRepo;
        }
    }
}

/*
 * Loads every heating system type from the repository once, at construction, into a dictionary
 * keyed by Id. All later lookups and listings are served from it, and two types sharing an Id make
 * ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile
{
    public class HeatingSystemTypeService : IHeatingSystemTypeService
    {
        private readonly IDictionary<int, HeatingSystemType> _heatingSystemdict;

        public HeatingSystemTypeService(IHeatingSystemTypeRepository heatingSystemRepo)
        {
            _heatingSystemdict = heatingSystemRepo.GetHeatingSystemTypes().ToDictionary(x => x.Id, x => x);
        }

        public HeatingSystemType GetHeatingSystemType(int heatingSystemTypeId)
        {
            // An Id that is not cached gives null rather than an exception.
            if (!_heatingSystemdict.ContainsKey(heatingSystemTypeId))
            {
                return null;
            }
            return _heatingSystemdict[heatingSystemTypeId];
        }

        public List<HeatingSystemType> GetHeatingSystemTypes()
        {
            // A new list is returned each time, so changes to it leave the cache as it was.
            return _heatingSystemdict.Values.ToList();
        }
    }
}

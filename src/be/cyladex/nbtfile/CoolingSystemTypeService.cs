/*
 * Copies every cooling system type from the repository into a dictionary keyed by Id during
 * construction. Later lookups and listings are served from that dictionary without querying the
 * repository again, and two types with the same Id make ToDictionary throw.
 */
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile
{
    public class CoolingSystemTypeService : ICoolingSystemTypeService
    {
        private readonly IDictionary<int, CoolingSystemType> _coolingTypeSystemdict;

        public CoolingSystemTypeService(ICoolingSystemTypeRepository coolingTypeSystemRepo)
        {
            _coolingTypeSystemdict = coolingTypeSystemRepo.GetCoolingSystemTypes().ToDictionary(x => x.Id, x => x);
        }

        /// <summary>
        /// An unknown Id returns null instead of throwing.
        /// </summary>
        public CoolingSystemType GetCoolingSystemType(int coolingSystemTypeId)
        {
            if (!_coolingTypeSystemdict.ContainsKey(coolingSystemTypeId))
            {
                return null;
            }
            return _coolingTypeSystemdict[coolingSystemTypeId];
        }

        /// <summary>
        /// A new list is built on each call, so callers can change it without touching the cache.
        /// </summary>
        public List<CoolingSystemType> GetCoolingSystemTypes()
        {
            return _coolingTypeSystemdict.Values.ToList();
        }
    }
}

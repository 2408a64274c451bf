using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile
{
    /// <summary>
    /// Caches all lamp types by Id at construction; duplicate Ids make ToDictionary throw.
    /// </summary>
    public class LampTypeService : ILampTypeService
    {
        private readonly IDictionary<int, LampType> _lampTypedict;

        public LampTypeService(ILampTypeRepository lampTypeRepository)
        {
            _lampTypedict = lampTypeRepository.GetLampTypes().ToDictionary(x => x.Id, x => x);
        }

        public List<LampType> GetLampTypes()
        {
            return _lampTypedict.Values.ToList();
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public LampType GetLampType(int lampTypeId)
        {
            if (!_lampTypedict.ContainsKey(lampTypeId))
            {
                return null;
            }
            return _lampTypedict[lampTypeId];
        }
    }
}

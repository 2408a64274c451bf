/*
 * Loads all curve types from the repository once, into a dictionary keyed by Id, and answers every
 * query from it. Duplicate Ids make the constructor throw.
 */
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile
{
    public class CurveTypeService : ICurveTypeService
    {
        private IDictionary<int, CurveType> _curvedict;

        public CurveTypeService(ICurveTypeRepository curveTypeRepository)
        {
            _curvedict = curveTypeRepository.GetCurveTypes().ToDictionary(x => x.Id, x => x);
        }

        /// <summary>
        /// A curve type whose SupportedLampTypes is null counts as valid for every lamp type.
        /// Otherwise it must list a lamp type with the same Id as the argument.
        /// </summary>
        public List<CurveType> GetValidCurveTypes(LampType lampType)
        {
            return _curvedict.Values.Where(x => x.SupportedLampTypes == null || x.SupportedLampTypes.Any(y => y.Id == lampType.Id)).ToList();
        }

        public List<CurveType> GetCurveTypes()
        {
            return _curvedict.Values.ToList();
        }

        public CurveType GetCurveType(int curveTypeId)
        {
            if (!_curvedict.ContainsKey(curveTypeId))
            {
                return null;
            }
            return _curvedict[curveTypeId];
        }
    }
}

/*
 * Extension methods that flatten an output interface's dimmer, fan, motor and relay collections
 * into one list, either as key/output pairs or as bare outputs. Each call reads the collections at
 * that moment and builds a new list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip.Extensions
{
    public static class OutputInterfaceEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<KeyValuePair<int, TTOutput>> GetAllKeyValueOutputs(this OutputInterface outputInterface)
        {
            // Union drops any pair equal to one already yielded, so the list holds no repeats;
            // order follows first appearance: dimmers, fans, motors, relays.
            return outputInterface.mDimmers.Select(x => new KeyValuePair<int, TTOutput>(x.Key, x.Value))
                .Union(outputInterface.mFans.Select(x => new KeyValuePair<int, TTOutput>(x.Key, x.Value)))
                .Union(outputInterface.mMotors.Select(x => new KeyValuePair<int, TTOutput>(x.Key, x.Value)))
                .Union(outputInterface.mRelays.Select(x => new KeyValuePair<int, TTOutput>(x.Key, x.Value)))
                .Union(outputInterface.mDimmers.Select(x => new KeyValuePair<int, TTOutput>(x.Key, x.Value))).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<TTOutput> GetAllOutputs(this OutputInterface outputInterface)
        {
            // Casting the first element to TTOutput makes the sequence IEnumerable<TTOutput>, so
            // the later Unions over other collections' values can join it.
            return outputInterface.mDimmers.Select(x => (TTOutput)x.Value)
                .Union(outputInterface.mFans.Select(x => x.Value))
                .Union(outputInterface.mMotors.Select(x => x.Value))
                .Union(outputInterface.mRelays.Select(x => x.Value))
                .Union(outputInterface.mDimmers.Select(x => x.Value)).ToList();
        }
    }
}

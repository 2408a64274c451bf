/*
 * Splits a sequence into runs of consecutive elements. A new run starts whenever the predicate,
 * given the previous element and the current one, returns false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.doip.Extensions
{
    public static class LinqEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<IEnumerable<T>> GroupAdjacentBy<T>(this IEnumerable<T> source, Func<T, T, bool> predicate)
        {
            // Enumeration is deferred, and an empty source yields no groups.
            using (var e = source.GetEnumerator())
            {
                if (e.MoveNext())
                {
                    var list = new List<T> { e.Current };
                    var pred = e.Current;
                    while (e.MoveNext())
                    {
                        // For example, 1,2,3,7,8 with (a,b)=>b==a+1 yields [1,2,3] and then [7,8].
                        if (predicate(pred, e.Current))
                            list.Add(e.Current);
                        else
                        {
                            yield return list;
                            // A fresh list is started so that later additions do not change the
                            // group already yielded.
                            list = new List<T> { e.Current };
                        }
                        // Each element is compared with its immediate predecessor, not with the
                        // first element of its group.
                        pred = e.Current;
                    }
                    yield return list;
                }
            }
        }
    }
}

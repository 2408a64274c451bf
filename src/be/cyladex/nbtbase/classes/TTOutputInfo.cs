/*
 * Carries no state; Clone just returns a new empty instance.
 */
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtbase.classes
{
    public class TTOutputInfo
    {
        public TTOutputInfo Clone()
        {
            return new TTOutputInfo();
        }
    }
}

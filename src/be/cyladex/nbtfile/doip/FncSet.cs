using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A function as the editors choose it: function, load, option and central unit, before it is
    /// converted into a TTFncSet for the central unit.
    /// </summary>
    public class FncSet
    {
        private int mFnc;
        private int mLd;
        private int mOpt;
        public int mCen;
        public bool mAutoFilled;

        public FncSet()
        {
        }

        public FncSet(int fnc, int ld, int cen)
        {
            mFnc = fnc;
            mLd = ld;
            mCen = cen;
        }

        public int GetFnc()
        {
            return mFnc;
        }

        public void SetFnc(int fnc)
        {
            mFnc = fnc;
        }

        public int GetLd()
        {
            return mLd;
        }

        public void SetLd(int ld)
        {
            mLd = ld;
        }

        public int GetOpt()
        {
            return mOpt;
        }

        public void SetOpt(int opt)
        {
            mOpt = opt;
        }
    }
}

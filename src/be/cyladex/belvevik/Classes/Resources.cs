using System.Resources;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.Classes
{
    /// <summary>
    /// The resource managers the output editors share, each opened once on first use.
    /// </summary>
    public static class Resources
    {
        private static ResourceManager mNamesRsm, mPicturesRsm, mListValueRsm, mBelveVikRsm, mListFormRsm;

        /// <summary>
        /// The names of the program: icons, "Domotic_System", ...
        /// </summary>
        public static ResourceManager NamesRsm
        {
            get { return mNamesRsm ?? (mNamesRsm = Open("be.cyladex.resources.Resources.BelvevikNames")); }
        }

        public static ResourceManager PicturesRsm
        {
            get { return mPicturesRsm ?? (mPicturesRsm = Open("be.cyladex.resources.Resources.Pictures")); }
        }

        public static ResourceManager ListValueRsm
        {
            get { return mListValueRsm ?? (mListValueRsm = Open("be.cyladex.resources.Resources.ListValues")); }
        }

        public static ResourceManager BelveVikRsm
        {
            get { return mBelveVikRsm ?? (mBelveVikRsm = Open("be.cyladex.resources.NBTRes.BelveVikRes")); }
        }

        public static ResourceManager ListFormRsm
        {
            get { return mListFormRsm ?? (mListFormRsm = Open("be.cyladex.resources.Resources.ListForm")); }
        }

        /// <summary>
        /// The short names of the functions, a new table each time as FormMain makes it.
        /// </summary>
        public static ShortNames ShortNames
        {
            get { return new ShortNames(); }
        }

        private static ResourceManager Open(string name)
        {
            return new ResourceManager(name, typeof(BelvevikNames).Assembly);
        }
    }
}

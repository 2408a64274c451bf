/*
 * Adds to FormInputDef an IResourceItem adapter holding a translation id, plus two button handlers
 * that each call SaveIRDB on a new SerialLibrary with identical arguments.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// Wraps a translation id string as an IResourceItem, storing it as given.
        /// </summary>
        private class ResourceKeyWrapper : IResourceItem
        {
            public string TranslationId
            {
                get;
                set;
            }

            public ResourceKeyWrapper(string translationId)
            {
                TranslationId = translationId;
            }
        }

		/// <summary>
		/// A new SerialLibrary is created per click and not kept afterwards.
		/// </summary>
		private void BtnUnload_Click(object sender, EventArgs i)
		{
			new be.cyladex.irtable.irtable.SerialLibrary().SaveIRDB("", false);

       	}
		private void BtnReload_Click(object sender, EventArgs i)
		{
			new be.cyladex.irtable.irtable.SerialLibrary().SaveIRDB("", false);

        }
    }
}

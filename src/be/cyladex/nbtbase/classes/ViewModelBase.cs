/*
 * Snapshots the model with Clone at construction into ModelState, for subclasses to restore from
 * in RestoreModelState.
 */
using System;

namespace be.cyladex.nbtbase.classes
{
    public abstract class ViewModelBase : ModelBase
    {
        public abstract void RestoreModelState();
		private object modelState;

		protected object ModelState
		{
			get
			{
				return modelState;
			}
			set
			{
				modelState = value;
			}
		}

		public ViewModelBase(ICloneable model)
		{
			ModelState = model.Clone();
		}
	}
}

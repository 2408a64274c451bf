using System.ComponentModel;

namespace be.cyladex.nbtbase.classes
{
	/// <summary>
	/// Base of the models that the screens bind to: tells the bindings which property changed.
	/// </summary>
	public abstract class ModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected bool ObjectsAreEquals(object first, object second)
		{
			return object.Equals(first, second);
		}
	}
}

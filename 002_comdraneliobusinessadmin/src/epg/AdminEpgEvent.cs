
namespace com.dranelio.business.admin.epg
{
	using System.ComponentModel;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// A program-guide event: name and id, plus the classification id it belongs to.
	/// </summary>
	[DataContract]
	public class AdminEpgEvent : AdminEpgReference
	{
		public AdminEpgEvent( string name, int id ) : base( name, id ) {}

		private int _claId;

		private static readonly PropertyChangedEventArgs _claIdPropertyChangedEventArgs = new PropertyChangedEventArgs("Cla_Id");
		[DataMember]
		public int Cla_Id
		{
			get { return _claId; }
			set
			{
				if (_claId != value)
				{
					_claId = value;
					RaisePropertyChanged(_claIdPropertyChangedEventArgs);
				}
			}
		}
	}
}

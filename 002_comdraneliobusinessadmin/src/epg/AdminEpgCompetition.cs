
/*
 * EPG reference typed as a competition; name and id go unchanged to base.
 */
namespace com.dranelio.business.admin.epg
{
	using System.Runtime.Serialization;
	
	[DataContract]
	public class AdminEpgCompetition : AdminEpgReference
	{
		public AdminEpgCompetition( string name, int id ) : base( name, id ) {}
	}
}

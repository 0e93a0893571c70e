/*
 * Entity process for AdminQuickPollEntity that adds nothing to the inherited base behaviour.
 */
using com.dranelio.business.admin;

namespace com.dranelio.process.admin
{
	public class AdminQuickPollProcess : BaseAdminEntityProcess<AdminQuickPollEntity> { }
}

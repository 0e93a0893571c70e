/*
 * Button layouts a dialog box can show, from yes/no to plain message.
 */
namespace com.dranelio.oxygen.viewmodel.tools
{
	public enum DialogBoxType
	{
		YesNo,
		OkCancel,
		Options,
		MessageBox
	}
}

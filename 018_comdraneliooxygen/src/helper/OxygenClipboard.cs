/*
 * Holds one app-wide object in a static field; each SetData replaces the previous value.
 */
namespace com.dranelio.oxygen.helper
{
	public static class OxygenClipboard
	{
		internal static object Data;

		public static object GetData()
		{
			return Data;
		}

		public static void SetData(object _data)
		{
			Data = _data;
		}
	}
}

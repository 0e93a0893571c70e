using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represent the user PC information.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The <see cref="AdminEquinoxeComputer"/> class allow us to manipulate
	/// some information a user computer execute soon it log in CMS.
	/// </para>
	/// </remarks>
	[DataContract]
	public class AdminEquinoxeComputer
	{
		#region Initialisation

		/// <summary>
		/// Initialize a new instance of the <see cref="AdminEquinoxeComputer">
		/// AdminEquinoxeComputer</see> class.
		/// </summary>
		public AdminEquinoxeComputer()
		{
		}

        /// <summary>
        /// Gathers the workstation details in one call; no value is checked, so any of the strings
        /// may be null.
        /// </summary>
        public AdminEquinoxeComputer(string logonName, string computerName, string osVersion, string osType, string dotNetVersion, bool is64BitProcess, string equinoxeVersion)
        {
            LogonName = logonName;
            ComputerName = computerName;
            OSVersion = osVersion;
            OSType = osType;
            DotNetVersion = dotNetVersion;
            Is64BitProcess = is64BitProcess;
            EquinoxeVersion = equinoxeVersion;
        }

		#endregion

		#region Properties

		[DataMember]
		public string LogonName
		{ get; set; }

		[DataMember]
		public string ComputerName
		{ get; set; }

		[DataMember]
		public string OSVersion
		{ get; set; }


		[DataMember]
		public string OSType
		{ get; set; }


		[DataMember]
		public string DotNetVersion
		{ get; set; }


		/// <summary>
		/// Tells whether the process runs as 64-bit, which may differ from the bitness of the
		/// operating system.
		/// </summary>
		[DataMember]
		public bool Is64BitProcess
		{ get; set; }


		[DataMember]
		public string EquinoxeVersion
		{ get; set; }

		#endregion
	}
}

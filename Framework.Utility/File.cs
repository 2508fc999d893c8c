/*
 * Wraps file operations. Read-only opens are served from a local library instance, while creation,
 * writes, deletions and the hidden-partition password call go to a remote file controller.
 */
namespace Framework.Utility
{
	using System.IO;
    using Framework.Utility.CommonFunctions;
    using Framework.Model.ControllerInterface;

	public class File
	{
        private readonly IFileAccessCtrl FileController = RemoteManager.FileController;
        private Utility_File_Lib instFileLib = new Utility_File_Lib();

		#region public method
		public StreamWriter CreateText(string path)
		{
			return FileController.CreateText(path);
		}

		public System.IO.FileStream Open(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share)
		{
			// Only FileAccess.Read is opened locally; Write and ReadWrite go to the controller
			// whatever the mode and share values are.
			if ( access == FileAccess.Read )
			{
                return instFileLib.Open(path, mode, access, share);
			}
			else
			{
				return FileController.Open(path, mode, access, share);
			}
		}

        public System.IO.FileStream OpenRead(string path)
        {
            return instFileLib.OpenRead(path);
        }

        public System.IO.StreamReader OpenText(string path)
        {
            return instFileLib.OpenText(path);
        }

        /// <summary>
        /// Always remote, like CreateText and the two delete methods.
        /// </summary>
        public System.IO.FileStream OpenWrite(string path)
        {
            return FileController.OpenWrite(path);
        }

		public bool DeleteFile(string path)
		{
			return FileController.DeleteFile(path);
		}

		public bool DeleteDIR(string path, bool recursive)
		{
			return FileController.DeleteDIR(path, recursive);
		}

		/// <summary>
		/// Password and hint are forwarded to the controller exactly as given.
		/// </summary>
		public bool SetHiddenPartPassHint(string szPass, string szHint)
		{
			return FileController.SetHiddenPartPassHint(szPass, szHint);
		}

		#endregion
	}
}

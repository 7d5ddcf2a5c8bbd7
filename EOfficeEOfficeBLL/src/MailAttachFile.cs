/*
 * Carries a set of file-describing values, an ID, MailIDFj, name, size, visual path and author, as
 * plain properties with no logic; each property reads or writes its own field without validation,
 * so zero sizes or null strings pass through unchanged. It neither derives from BizObject nor
 * touches the database.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EOffice.EOfficeBLL
{
	public class MailAttachFile
	{
		private int fileID;
		private int mailIDFj;
		private string fileName;
		private int fileSize;
		private string fileVisualPath;
		private string fileAuthor;

		public int FileID
		{
			get
			{
				return fileID;
			}
			set
			{
				fileID = value;
			}
		}

		public int MailIDFj
		{
			get
			{
				return mailIDFj;
			}
			set
			{
				mailIDFj = value;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		public int FileSize
		{
			get
			{
				return fileSize;
			}
			set
			{
				fileSize = value;
			}
		}

		public string FileVisualPath
		{
			get
			{
				return fileVisualPath;
			}
			set
			{
				fileVisualPath = value;
			}
		}

		public string FileAuthor
		{
			get
			{
				return fileAuthor;
			}
			set
			{
				fileAuthor = value;
			}
		}
	}
}

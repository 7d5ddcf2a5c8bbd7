/*
 * Plain holder for one news attachment's details with no logic of its own; News.AttSend reads its
 * FileName, FileSize, FileVisualPath and FileAuthor when storing an attachment.
 */
namespace EOffice.EOfficeBLL
{
	/// <summary>
	/// NewsAttachFile 的摘要说明。
	/// </summary>
	public class NewsAttachFile
	{
		/// <summary>
		/// AutoID and ArticleID are not read by News.AttSend, which takes the article id as a
		/// separate argument.
		/// </summary>
		private int autoID;
		private int articleID;
		private string fileName;
		private int fileSize;
		private string fileVisualPath;
		private string fileAuthor;

		#region 属性

		public int AutoID
		{
			get
			{
				return autoID;
			}
			set
			{
				autoID=value;
			}
		}

		public int ArticleID
		{
			get
			{
				return articleID;
			}
			set
			{
				articleID=value;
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
				fileName=value;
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
				fileSize=value;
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
				fileVisualPath=value;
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
				fileAuthor=value;
			}
		}
		#endregion
	}
}

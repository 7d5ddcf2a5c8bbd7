/*
 * Plain data holder describing one document attachment: its name, size, attribute, path, author,
 * category and added date. Each property reads and writes its own field directly with no checks.
 * Any value, including null strings and negative numbers, is stored exactly as given.
 */
namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// 公文附件
    /// </summary>
    public class DocAttachFile
    {
        #region private
	        private string fileName;
	        /// <summary>
	        /// No unit or range is enforced on the size here.
	        /// </summary>
	        private int fileSize;
	        private int fileAttribute;
	        private string fileVisualPath;
	        private string fileAuthor;
	        private string fileCatlog;
	        /// <summary>
	        /// Kept as a string; nothing here parses the date or checks its format.
	        /// </summary>
	        private string fileAddedDate;
        #endregion
	    #region DocAttachFile
	    /// <summary>
        /// 附件名称
	    /// </summary>
	    public string FileName
	    {
 		    get {return fileName;}
		    set {fileName = value;}
	    }
	    /// <summary>
        /// 文件尺寸
	    /// </summary>
	    public int FileSize
	    {
 		    get {return fileSize;}
		    set {fileSize = value;}
	    }
	    /// <summary>
        /// 文件属性
	    /// </summary>
	    public int FileAttribute
	    {
 		    get {return fileAttribute;}
		    set {fileAttribute = value;}
	    }
	    /// <summary>
        /// 附件物理路径
	    /// </summary>
	    public string FileVisualPath
	    {
 		    get {return fileVisualPath;}
		    set {fileVisualPath = value;}
	    }
	    /// <summary>
        /// 添加人
	    /// </summary>
	    public string FileAuthor
	    {
 		    get {return fileAuthor;}
		    set {fileAuthor = value;}
	    }
	    /// <summary>
        /// 文件类别
	    /// </summary>
	    public string FileCatlog
	    {
 		    get {return fileCatlog;}
		    set {fileCatlog = value;}
	    }
	    /// <summary>
        /// 文件上载日期
	    /// </summary>
	    public string FileAddedDate
	    {
 		    get {return fileAddedDate;}
		    set {fileAddedDate = value;}
	    }
        #endregion
    }
}

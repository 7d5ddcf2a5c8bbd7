/*
 * Carries one attachment record as plain mutable values behind get/set properties, with no
 * validation, defaults or behavior of its own, so the code that fills and reads an instance
 * decides which values are valid and whether they agree with each other.
 */
namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// 资源附件
    /// </summary>
    public class ResourceAttachFile
    {
        #region private
        	/// <summary>
        	/// All backing fields start at 0 or null until a setter runs, and each property passes
        	/// values through unchanged.
        	/// </summary>
        	private int autoID;
	        private int resourceID;
	        private string fileName;
	        /// <summary>
	        /// Held as an int, so a size above int.MaxValue cannot be stored here.
	        /// </summary>
	        private int fileSize;
	        private string fileVisualPath;
	        private string fileAuthor;										        
        #endregion
	    #region ResourceAttachFile
	    /// <summary>
        /// 附件自动编号
	    /// </summary>
	    public int AutoID
	    {
 		    get {return autoID;}
		    set {autoID = value;}
	    }
	    /// <summary>
        /// 资源ID
	    /// </summary>
	    public int ResourceID
	    {
 		    get {return resourceID;}
		    set {resourceID = value;}
	    }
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
        #endregion        
    }
}

/*
 * Holds the connection string that ModuleConfig serializes to XML.
 */
using System.Xml.Serialization;
namespace EOffice.Common
{
	public class ModuleSettings
	{        
		public ModuleSettings()
		{	       
		}       
		private string connectionString;
        /// <summary>
        /// Written as a ConnectionString element.
        /// </summary>
        [XmlElement]
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }   
    }
}

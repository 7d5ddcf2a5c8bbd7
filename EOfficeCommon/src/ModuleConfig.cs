/*
 * Loads ModuleSettings from an XML file whose virtual path comes from the Comm_SettingsFile app
 * setting, caching both the path and the settings in the ASP.NET cache. GetSettings deserializes
 * only on a cache miss. The cached settings depend on the file, so when SaveSettings rewrites it
 * the entry is evicted and the next read reloads.
 */
using System.Web;
using System.Web.Caching;
using System.Xml.Serialization;
using System.IO;
using System.Configuration;
namespace EOffice.Common
{
	public class ModuleConfig
	{        

		public static ModuleSettings GetSettings() 
		{
			HttpContext context = HttpContext.Current;
			ModuleSettings theSettings = (ModuleSettings)context.Cache["Comm_Settings"];
			if ( theSettings == null )
			{
                XmlSerializer xs = new XmlSerializer(typeof(ModuleSettings ) );
				try 
				{
					string xmlFileFullPath = HttpContext.Current.Server.MapPath(GetSettingsFile());
					FileStream fs = new FileStream(  xmlFileFullPath, FileMode.Open );
					theSettings = (ModuleSettings)xs.Deserialize(fs);
					fs.Close();
					context.Cache.Insert("Comm_Settings", theSettings, new CacheDependency(xmlFileFullPath));
				} 
				catch ( FileNotFoundException ) 
				{
					theSettings = new ModuleSettings();
				} 
			}
			return theSettings;
		}

		public static void SaveSettings( ModuleSettings settings ) 
		{

			string xmlFileFullPath = HttpContext.Current.Server.MapPath(GetSettingsFile());
			XmlSerializer xs = new XmlSerializer( typeof(ModuleSettings) );
			// FileMode.Create truncates any existing file before writing.
			FileStream fs = new FileStream( xmlFileFullPath, FileMode.Create );
			xs.Serialize( fs, settings );
			fs.Close();
		}
		private static string GetSettingsFile() 
		{
			HttpContext context = HttpContext.Current;
			string xmlfile = (string)context.Cache["Comm_SettingsFile"];
			if ( xmlfile == null ) 
			{
				xmlfile = ConfigurationManager.AppSettings["Comm_SettingsFile"];
				context.Cache["Comm_SettingsFile"] = xmlfile; 
			}
			return xmlfile;
		}
	}
}

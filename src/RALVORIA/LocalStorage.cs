using System;
using System.Linq;
using System.Reflection;

namespace RALVORIA
{
    public class LocalStorage
    {
        /// <summary>
        /// Returns the Data folder under the local directory, creating it if missing.
        /// </summary>
        public static string GetDataDirectory(string appName)
        { 
            var path= System.IO.Path.Combine(GetLocalDirectory(appName), "Data");
            if(!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// The folder name is the assembly title when useAssemblyTitle is set, else appName, else
        /// the assembly Guid. The assembly must carry a GuidAttribute even when appName is given,
        /// since it is read first.
        /// </summary>
        public static string GetLocalDirectory(string appName, bool useAssemblyTitle=false)
        {
            // get the guid as backup if we get errors for other calls
            var attribute = (System.Runtime.InteropServices.GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true)[0];
            var strGuid = attribute.Value;


            // if passing in an appName, use that, else use assembly title, else the guid from above is used since appName is null or empty
            if (!String.IsNullOrEmpty(appName)) strGuid = appName;
            if (useAssemblyTitle || String.IsNullOrEmpty(strGuid))  strGuid = Utility.AssemblyTitle;

            // get the local folder
            string strLocalFolder =Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // For example, appName "MyApp" gives LocalApplicationData\MyApp.
            string path = System.IO.Path.Combine(strLocalFolder, strGuid);
            
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
         
            return path;
        }

        /// <summary>
        /// copy the default data file to a user writable location
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="sourceFilePath"></param>
        /// <returns></returns>
        public static string InsureDataFilePath(string appName, string sourceFilePath)
        {
            string strDataFilePath = System.IO.Path.Combine(GetLocalDirectory(appName), System.IO.Path.GetFileName(sourceFilePath));

            //if the data file does not exist, copy the one in program files
            if (!System.IO.File.Exists(strDataFilePath) && System.IO.File.Exists(sourceFilePath))
                System.IO.File.Copy(sourceFilePath, strDataFilePath);

            return strDataFilePath;
        }
    }
    
}

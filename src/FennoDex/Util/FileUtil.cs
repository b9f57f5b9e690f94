/*
 * Static helpers that read, write and delete files under a base folder, where the file name may
 * itself hold subfolders. Each method resolves the pair the same way: backslashes become slashes,
 * the base gets a trailing slash, and every segment of the name but the last is appended as a
 * folder. Writers create missing folders, delete any existing file, then write. Readers return
 * null when the file is absent.
 */
using UnityEngine;
using System.IO;

namespace FennoDex.Util {
    public class FileUtil {
        public FileUtil (){}


        public static void CreateTextFile(string path , string fileName , string content){
            FennoDex.Log.Logger.d ("create "+fileName+":"+path);
            // Normalizing slashes and forcing a trailing slash lets the parts be joined by plain
            // concatenation; for example path C:\data with name a\b\c.txt resolves to folder
            // C:/data/a/b/ and file c.txt.
            path = path.Replace("\\","/");
            if(!path.EndsWith("/")){
                path+="/" ;
            }
            fileName = fileName.Replace("\\","/");
            string[] names = fileName.Split('/');
            // Segments before the last are appended to path as subfolders; a name without slashes
            // leaves path unchanged.
            if(names.Length > 1){
                for(int i=0;i<names.Length-1;i++){
                    path+=names[i];
                    path+="/";
                }
            }

            fileName = names[names.Length-1];
            // CreateDirectory also makes any missing parent folders, so nested names such as
            // a/b/c.txt work under a fresh base folder.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // DeleteFile receives the already resolved folder and a bare name, so its own
            // resolution changes nothing; the old file is removed before the new content is
            // written.
            DeleteFile (path , fileName);
            File.WriteAllText(path+fileName, content);
        }

        /// <summary>
        /// Same resolution and delete-then-write steps as CreateTextFile, but the bytes are written
        /// as given.
        /// </summary>
        public static void CreateBinaryFile(string path,string fileName,byte[] content ){
            FennoDex.Log.Logger.d ("create "+fileName+":"+path);
            path = path.Replace("\\","/");
            if(!path.EndsWith("/")){
                path+="/" ;
            }
            fileName = fileName.Replace("\\","/");
            string[] names = fileName.Split('/');
            if(names.Length > 1){
                for(int i=0;i<names.Length-1;i++){
                    path+=names[i];
                    path+="/";
                }
            }

            fileName = names[names.Length-1];
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            DeleteFile (path , fileName);
            File.WriteAllBytes(path+fileName,content);
        }


        /// <summary>
        /// Resolves the path as the writers do and deletes only when the file exists, so a missing
        /// file is ignored without error.
        /// </summary>
        public static void DeleteFile(string path , string fileName){
            
            path = path.Replace("\\","/");
            if(!path.EndsWith("/")){
                path+="/" ;
            }

            fileName = fileName.Replace("\\","/");
            string[] names = fileName.Split('/');
            if(names.Length > 1){
                for(int i=0;i<names.Length-1;i++){
                    path+=names[i];
                    path+="/";
                }
            }
            fileName = names[names.Length-1];
            if(File.Exists(path+fileName)){
                File.Delete(path+fileName);
            }
        }


        /// <summary>
        /// Returns null rather than throwing when the resolved file doesn't exist, so callers must
        /// check the result for null.
        /// </summary>
        public static byte[] loadFileAsBinary(string path , string fileName ){
            path = path.Replace("\\","/");
            if(!path.EndsWith("/")){
                path+="/" ;
            }
            fileName = fileName.Replace("\\","/");
            string[] names = fileName.Split('/');
            if(names.Length > 1){
                for(int i=0;i<names.Length-1;i++){
                    path+=names[i];
                    path+="/";
                }
            }

            fileName = names[names.Length-1];

            FileInfo file = new FileInfo (path+fileName);
            if(!file.Exists){
                return null;
            }
            return File.ReadAllBytes (path+fileName);
        }


        /// <summary>
        /// Text counterpart of loadFileAsBinary: null when the file is missing, otherwise the whole
        /// content from File.ReadAllText.
        /// </summary>
        public static string loadFileAsText(string path , string fileName){
            path = path.Replace("\\","/");
            if(!path.EndsWith("/")){
                path+="/" ;
            }
            fileName = fileName.Replace("\\","/");
            string[] names = fileName.Split('/');
            if(names.Length > 1){
                for(int i=0;i<names.Length-1;i++){
                    path+=names[i];
                    path+="/";
                }
            }

            fileName = names[names.Length-1];

            FileInfo file = new FileInfo (path+fileName);
            if(!file.Exists){
                return null;
            }
            return File.ReadAllText(path+fileName );
        }
    }
}

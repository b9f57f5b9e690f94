/*
 * Static accessors over LitJson JsonData; getBool and getString catch exceptions and fall back,
 * while getInt, getJsonData and getJsonDataAtIndex let lookup and cast errors reach the caller.
 */
using UnityEngine;
using LitJson;
namespace FennoDex.Util{
    public class JsonUtil {

        public JsonUtil (){}

        /// <summary>
        /// Returns the stored boolean; false if the data is null, the key is missing or the value isn't a boolean.
        /// </summary>
        public static  bool  getBool(JsonData data , string key){
            JsonData myData = null ;
            try{
                if(data  != null ){
                    myData = data [key] ;

                }
                return myData != null && (bool)myData;
            }catch(System.Exception){
                return false;
            }
        }

        /// <summary>
        /// The stored string is used as a format string for values, so a stored "Score {0}" with
        /// value 3 yields "Score 3". With null data the key itself is formatted. On an exception
        /// the current key is returned: the raw key if the lookup or cast failed, or the
        /// unformatted stored text if formatting failed.
        /// </summary>
        public static string getString(JsonData data , string key , params object[] values){
            JsonData myData = null ;
            try{
                if(data  != null ){
                    myData = data [key] ;
                    key = (string)myData;

                }
                key = string.Format(key, values);
                return key;
            }catch(System.Exception){
                return key;
            }
        }

        public static int getInt(JsonData data , string key){
            return (int)data[key];
        }

        public static JsonData getJsonData(JsonData data, string key){
            return data [key];
        }

        public static JsonData getJsonDataAtIndex(JsonData data , int i ){
            return data [i];
        }
    }
}

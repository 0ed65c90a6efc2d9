/*
 * Holds three JSON documents in static JObject fields and persists each one to its own file
 * (POST.json, WORK.json, BACKWORK.json) through matching Create, Load and Save methods. Load first
 * creates an empty-object file when none exists, then records the file's write time in Modiday and
 * parses it. Save writes the field back, or an empty object when the field is null. The paths are
 * relative, so they resolve against the process's current directory.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Windows.Forms;

namespace 밴드등록기
{
    public class JsonController
    {
        /// <summary>
        /// All three Load methods share this field, so it holds the last write time of whichever
        /// file was loaded most recently.
        /// </summary>
        public static DateTime Modiday;
        public static JObject postJObject;
        public static JObject backWorkJObject;
        public static JObject workJObject;

        public static void SavePostJson()
        {
            if(postJObject == null)
            {
                // A null document is stored as an empty object, so the next LoadPostJson can still
                // parse it.
                File.WriteAllText("POST.json", "{}");
            }
            else
            {
                File.WriteAllText("POST.json", postJObject.ToString());
            }
        }

        public static void LoadPostJson()
        {
            if (!File.Exists("POST.json"))
                CreatePostJson();

            FileInfo info = new FileInfo("POST.json");
            Modiday = info.LastWriteTime;
            string jsonText = File.ReadAllText("POST.json");
            // JObject.Parse throws on malformed content or a top-level array, and the exception
            // reaches the caller. In that case postJObject keeps its previous value, but Modiday
            // has already been updated.
            postJObject = JObject.Parse(jsonText);
        }

        public static void CreatePostJson()
        {
            if(File.Exists("POST.json"))
            {
                // An existing file is left untouched, so calling this before every load keeps
                // stored data.
                return;
            }
            JObject result = new JObject();
            File.WriteAllText("POST.json", result.ToString());
        }




        public static void SaveWorkJson()
        {
            if (workJObject == null)
            {
                File.WriteAllText("WORK.json", "{}");
            }
            else
            {
                File.WriteAllText("WORK.json", workJObject.ToString());
            }
        }

        /// <summary>
        /// Same sequence as LoadPostJson, applied to WORK.json, and it also overwrites the shared
        /// Modiday.
        /// </summary>
        public static void LoadWorkJson()
        {
            if (!File.Exists("WORK.json"))
                CreateWorkJson();

            FileInfo info = new FileInfo("WORK.json");
            Modiday = info.LastWriteTime;
            string jsonText = File.ReadAllText("WORK.json");
            workJObject = JObject.Parse(jsonText);
        }

        public static void CreateWorkJson()
        {
            if (File.Exists("WORK.json"))
            {
                return;
            }
            JObject result = new JObject();
            File.WriteAllText("WORK.json", result.ToString());
        }
        public static void SaveBackWorkJson()
        {
            if (backWorkJObject == null)
            {
                File.WriteAllText("BACKWORK.json", "{}");
            }
            else
            {
                File.WriteAllText("BACKWORK.json", backWorkJObject.ToString());
            }
        }

        /// <summary>
        /// Same sequence again for BACKWORK.json, which also replaces Modiday.
        /// </summary>
        public static void LoadBackWorkJson()
        {
            if (!File.Exists("BACKWORK.json"))
                CreateBackWorkJson();

            FileInfo info = new FileInfo("BACKWORK.json");
            Modiday = info.LastWriteTime;
            string jsonText = File.ReadAllText("BACKWORK.json");
            backWorkJObject = JObject.Parse(jsonText);
        }

        public static void CreateBackWorkJson()
        {
            if (File.Exists("BACKWORK.json"))
            {
                return;
            }
            JObject result = new JObject();
            File.WriteAllText("BACKWORK.json", result.ToString());
        }

    }
}

// Stand-in for the studio's log client and server address. Both are settings that point at this
// machine; the log post is a real WWW request to that address, which is reported with its fields.
using System.Collections;
using UnityEngine;

namespace ActTransmission
{
    public class PostData
    {
        public string Key;
        public string Value;

        public PostData(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    public static class DataTransmission
    {
        public static string LogURL = "http://127.0.0.1/log.php";

        public static IEnumerator LogToServer(bool secure, PostData[] data)
        {
            var form = new WWWForm();
            foreach (var d in data)
                form.AddField(d.Key, d.Value, System.Text.Encoding.UTF8);
            using (var www = new WWW(LogURL, form))
            {
                yield return www;
            }
        }
    }
}

public static class ServerExamination
{
    public static string BaseURL = "http://127.0.0.1/";
}

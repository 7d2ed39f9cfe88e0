/*
 * Reads a text file as a string, choosing the method by platform. On Windows it uses a file URL
 * with WWW; on Android it loads streamingAssetsPath directly, or a file URL for a custom folder.
 * On iPhone it reads through FileInfo. An empty systemPath selects the streaming assets folder.
 */
using UnityEngine;
using System.IO;

public class Json
{

    #region Json文件的读取

    
    public static string ReadFile(string FileName, string systemPath = "")
    {
        string JsonData = string.Empty;
        string path = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (systemPath.Equals(string.Empty))
            {
                path = "file://" + Application.streamingAssetsPath + "/" + FileName;
            }
            else
            {
                path = "file:///" + systemPath + "/" + FileName;
            }
            WWW www = new WWW(path);

            // The empty loop spins without yielding, so the call blocks the main thread until the
            // request finishes.
            while (!www.isDone)
            {

            }
            JsonData = www.text;
            return JsonData;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (systemPath.Equals(string.Empty))
            {
                path = Application.streamingAssetsPath + "/" + FileName;
            }
            else
            {
                path = "file://" + systemPath + "/" + FileName;
            }

            Debug.Log(path);
            WWW www = new WWW(path);

            while (!www.isDone)
            {

            }
            JsonData = www.text;
            return JsonData;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FileInfo file;
            if (systemPath.Equals(string.Empty))
            {
                file = new FileInfo(Application.streamingAssetsPath + "//" + FileName);
            }
            else
            {
                file = new FileInfo(systemPath + "//" + FileName);
            }
            
            StreamReader reader = file.OpenText();
            JsonData = reader.ReadToEnd();
            reader.Close();
        }

        // On any other platform JsonData is still empty, and callers test its Length.
        return JsonData;
    }
    #endregion
}

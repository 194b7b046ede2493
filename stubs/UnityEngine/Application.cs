// Stand-in for UnityEngine.Application, SystemLanguage, Screen, Input, Touch, ScreenCapture and Gizmos.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static string version
        {
            get { return Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0"; }
        }

        public static string identifier
        {
            get { return "com.example.game"; }
        }

        // UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local application data; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(home)) home = Path.GetTempPath();
                    path = Path.Combine(home, "unity3d", "Game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                string name = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
                return Enum.TryParse(name, true, out lang) ? lang : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
    }

    // Nothing is ever pressed or touched.
    public static class Input
    {
        public static int touchCount
        {
            get { return 0; }
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch();
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }
    }

    public static class ScreenCapture
    {
        // Writes a blank placeholder image; a relative name goes under persistentDataPath, as on a phone.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, new byte[0]);
            Console.WriteLine("CaptureScreenshot: " + path);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

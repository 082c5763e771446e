// Stand-in for the Unity engine (Unity is not rebuilt): immediate-mode GUI. Each label is printed,
// a horizontal group on one line: the console is the screen.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
    }

    public static class GUILayout
    {
        private static string row;

        public static void Label(string text)
        {
            if (row != null)
            {
                row += text;
            }
            else
            {
                Console.WriteLine(text);
            }
        }

        public static void BeginHorizontal()
        {
            row = string.Empty;
        }

        public static void EndHorizontal()
        {
            Console.WriteLine(row);
            row = null;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;

        public static void EndScrollView()
        {
        }
    }
}

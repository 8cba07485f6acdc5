// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scenes are builders that the
// host registers by name; a load runs at the end of the frame, after the old scene is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
        static string pending;

        public static void LoadScene (string sceneName) => pending = sceneName;

        internal static void LoadPending () {
            if (pending == null) return;
            var sceneName = pending;
            pending = null;
            foreach (var root in PlayerLoop.objects.Where (o => o.transform.parent == null).ToArray ()) root.Kill ();
            builders[sceneName] ();
        }
    }
}

// Stand-in for the Android platform: only the types and members that the app names, so that
// its code builds and runs on MonoGame's desktop build (see README).
using System;
using Microsoft.Xna.Framework;

namespace Android.App {
    /// <summary>
    /// Lo que el manifiesto de Android dice de la actividad; aquí nadie lo lee.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public string Theme { get; set; }
        public Content.PM.LaunchMode LaunchMode { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity {
        /// <summary>
        /// Lo que hace Android al abrir la aplicación: crear la actividad.
        /// </summary>
        public void Lanzar(OS.Bundle savedInstanceState = null) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }

        protected virtual void OnPause() { }

        /// <summary>
        /// La vista del juego llega aquí; desde entonces el puntero hace de dedo en la pantalla.
        /// </summary>
        public void SetContentView(Views.View view) {
            Game juego = (Game)typeof(Game).GetProperty("Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            juego.Components.Add(new Views.PantallaTactil(juego));
        }

        /// <summary>
        /// Como en el teléfono: la aplicación pasa al fondo y Android la pausa.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) {
            OnPause();
            return true;
        }
    }
}

namespace Android.Content.PM {
    public enum LaunchMode { SingleInstance }

    public enum ScreenOrientation { Portrait }

    [Flags]
    public enum ConfigChanges { Orientation = 1, ScreenSize = 2, Keyboard = 4, KeyboardHidden = 8 }
}

namespace Android.OS {
    public class Bundle { }
}

namespace Android.Views {
    public class View { }
}

namespace Android.Runtime {
    public static class ResourceIdManager {
        /// <summary>
        /// En Android pone al día los ids de recursos de las bibliotecas; aquí no hay ninguna.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}
